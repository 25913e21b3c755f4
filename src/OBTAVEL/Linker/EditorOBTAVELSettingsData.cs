namespace OBTAVEL.Linker
{

	/// <summary>
	/// Editor save/load data class.
	/// </summary>
	public class EditorOBTAVELSettingsData : OBTAVEL.EditorOBTAVELSettingsData
	{
	}
}
