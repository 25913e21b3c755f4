namespace OBTAVEL
{
	/// <summary> The sound groups; each has its own AudioStream (volume, mute). </summary>
	public enum StreamGroup
	{
		FX,
		MUSIC,
		VOICE
	}
}
