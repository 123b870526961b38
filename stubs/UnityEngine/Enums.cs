// Stand-in for the Unity engine: the enums the game uses, with the members the code and the
// assets name.
namespace UnityEngine
{
	public enum KeyCode
	{
		A,
		D,
		W,
		UpArrow,
		RightArrow,
		LeftArrow
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Spanish,
		Unknown
	}

	public enum AnimatorControllerParameterType
	{
		Trigger
	}
}
