/// <summary>
/// Result of an Instagram post attempt; RESULT_OK is 0, error cases follow.
/// </summary>
public enum InstagramPostResult {
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
