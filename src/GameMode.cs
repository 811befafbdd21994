/// <summary>
/// The mode ids that _GameManager.gameMode holds and SetMode takes.
/// </summary>
public class GameMode
{
	public const int STANDARD = 0;
	public const int MELODY = 1;
}
