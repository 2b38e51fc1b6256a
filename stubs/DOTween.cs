// Stand-in for the DOTween tween library: keeps the settings and pool sizes that the game gives it.
namespace DG.Tweening
{
	public enum LogBehaviour
	{
		Default,
		Verbose,
		ErrorsOnly
	}

	public static class DOTween
	{
		public static bool recycleAllByDefault;

		public static bool useSafeMode;

		public static LogBehaviour logBehaviour;

		public static readonly Core.TweenPools Pools = new Core.TweenPools();

		public static Core.TweenPools Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
			DOTween.recycleAllByDefault = recycleAllByDefault;
			DOTween.useSafeMode = useSafeMode;
			DOTween.logBehaviour = logBehaviour;
			return Pools;
		}
	}
}

namespace DG.Tweening.Core
{
	public class TweenPools
	{
		public int tweeners;

		public int sequences;

		public void SetCapacity(int tweeners, int sequences)
		{
			this.tweeners = tweeners;
			this.sequences = sequences;
		}
	}
}
