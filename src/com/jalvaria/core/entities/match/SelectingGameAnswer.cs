using System;

namespace com.jalvaria.core.entities.match
{
	/// <summary>
	/// New Punkt Memory game answer
	/// </summary>
	public class SelectingGameAnswer : GameAnswer
	{
		/// <summary>
		/// Both are plain strings, so callers parse the Try[] and index list themselves.
		/// </summary>
		public string tries { get; set; } // Try[]
		public string order { get; set; } // List of indexes referring to mystery sets

	}

}
