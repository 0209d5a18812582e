namespace UnionAssets.FLE {
    /// <summary>
	/// Function handler delegate.
	/// </summary>
	public delegate void EventHandlerFunction();
	
	/// <summary>
	/// The json function handler delegate.
	/// </summary>
	public delegate void DataEventHandlerFunction(CEvent e);
}
