namespace OBTAVEL
{
	/// <summary> The game's scenes, by the names they are loaded with. </summary>
	public enum Scenes
	{
		None,
		MainMenu,
		GameOne,
		Encyclopedia
	}
}
