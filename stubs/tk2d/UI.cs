// Stand-in for the 2D toolkit's UI: a tappable item, checkbox toggles, toggle buttons in groups and
// a text input. Where a scene sets a message (target object and method name), it is sent as the
// toolkit does for handlers that no script subscribes.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public GameObject messageTarget;
	public string messageName;

	/// <summary>A tap: OnClick, then the scene's message, then a toggle on the item changes.</summary>
	public void Click()
	{
		if (OnClick != null) OnClick();
		if (messageTarget != null) messageTarget.SendMessage(messageName);
		tk2dUIToggleControl checkbox = GetComponent<tk2dUIToggleControl>();
		if (checkbox != null) checkbox.IsOn = !checkbox.IsOn;
		tk2dUIToggleButton toggle = GetComponent<tk2dUIToggleButton>();
		if (toggle != null) toggle.IsOn = toggle.group != null || !toggle.IsOn;
	}
}

public class tk2dUIToggleControl : MonoBehaviour
{
	public bool IsOn;
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public tk2dUIToggleButtonGroup group;
	public GameObject messageTarget;
	public string messageName;
	bool isOn;

	/// <summary>A change sends the scene's message; turning on one of a group turns the others off.</summary>
	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn == value) return;
			isOn = value;
			if (value && group != null)
				foreach (tk2dUIToggleButton other in group.toggles)
					if (other != this) other.IsOn = false;
			if (messageTarget != null) messageTarget.SendMessage(messageName);
		}
	}
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	public tk2dUIToggleButton[] toggles;
}

public class tk2dUITextInput : MonoBehaviour
{
	public string emptyDisplayText;
	public tk2dTextMesh inputLabel;
	public GameObject messageTarget;
	public string messageName;

	/// <summary>Typed text shows in the label and sends the scene's message.</summary>
	public void Type(string text)
	{
		inputLabel.text = text;
		inputLabel.Commit();
		if (messageTarget != null) messageTarget.SendMessage(messageName);
	}
}
