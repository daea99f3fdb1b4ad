/// <summary>
/// Two player control types, keyboard or mouse, as a plain enum.
/// </summary>
public enum PlayerControlType { keyboard, mouse }
