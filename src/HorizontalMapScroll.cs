/// <summary>
/// Holds the achievement indices of the nugget and emerald achievements.
/// </summary>
public class HorizontalMapScroll {

	/// <summary>
	/// Indices into AchievementsManager.conquistasCompletas. The other achievements use 1 to 20
	/// directly, leaving 0, 5 and 19; 19 sits beside 20 (100 emeralds).
	/// </summary>
	public static class ConquistasTrofeus {
		public const int PEPITA = 0;		// first nugget collected
		public const int PEPITAS = 5;		// 100 nuggets collected
		public const int ESMERALDA = 19;	// first emerald collected
	}
}
