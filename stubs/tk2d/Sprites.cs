// Stand-in for the 2D toolkit's sprites, sprite animator, sprite collections, text mesh, camera,
// platform and UI time. Nothing is drawn: each keeps what it would show, for the host to read.
using UnityEngine;

namespace tk2dRuntime.TileMap
{
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	/// <summary>The name of the sprite shown.</summary>
	public string spriteName;

	public void SetSprite(string name)
	{
		spriteName = name;
	}

	public void SetSprite(tk2dSpriteCollectionData collection, int id)
	{
		spriteName = collection.name + "/" + id;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteCollectionData : Object
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	/// <summary>The clip playing.</summary>
	public string clipName;

	public void Play(string name)
	{
		clipName = name;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	public void Commit()
	{
	}
}

public class tk2dCamera : MonoBehaviour
{
}

public static class tk2dSystem
{
	public static string CurrentPlatform = "";
}

/// <summary>Frame time that ignores the time scale, so UI moves while the game is paused.</summary>
public static class tk2dUITime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
