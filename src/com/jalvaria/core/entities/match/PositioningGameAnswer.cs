using System;
using System.Collections.Generic;

namespace com.jalvaria.core.entities.match
{
	/// <summary>
	/// Punkt Memory/Unterschiede (V1) game answer
	/// </summary>
	public class PositioningGameAnswer : GameAnswer
	{

		/// <summary>
		/// No initializer, so this list is null until assigned and readers must check.
		/// </summary>
		public List<AnsweredPosition> differences { get; set; }

	}
}
