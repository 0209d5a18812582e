/// <summary>
/// Real-time message delivery by order: reliable 0 or unreliable 1.
/// </summary>
public enum GP_RTM_MessageType {
	Reliable,
	Unreliable
}
