namespace com.jalvaria.core.entities.match
{
	/// <summary>
	/// Pairing is the old Memory/Paare (V1) game
	/// </summary>
	public class PairingGameAnswer : GameAnswer
    {
		public int totalAttempts { get; set; }
		public int failedAttempts { get; set; }
		public int amountOfPairs { get; set; }
		/// <summary>
		/// Held as a string, not an array, so readers must parse the PairRef data themselves.
		/// </summary>
		public string pairs { get; set; } // PairRef[]
	}
	
}
