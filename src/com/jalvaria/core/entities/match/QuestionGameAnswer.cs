using com.jalvaria.core.entities.game;

namespace com.jalvaria.core.entities.match
{
	/// <summary>
	/// Quiz/Tic Tac (V1) game answer
	/// </summary>
	public class QuestionGameAnswer : GameAnswer
	{

		/// <summary>
		/// Reference with no initializer, so it stays null until set.
		/// </summary>
		public QuestionAnswer answer { get; set; }
	}
}
