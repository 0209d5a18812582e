/// <summary>
/// Player connection state, explicitly numbered: unknown 0, connected 1, disconnected 2.
/// </summary>
public enum GK_PlayerConnectionState {
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}
