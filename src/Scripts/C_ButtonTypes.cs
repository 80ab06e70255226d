/// <summary>
/// Names each button; the enum order also indexes Program's position table.
/// </summary>
public class C_ButtonTypes {
	public enum me_ButtonType { Play, Back, SoundOn, SoundOff, Buy, Exit, Like, Studio }
}
