// Stand-in for the Chartboost ads handler.
using UnityEngine;

public class ChartboostHandler : MonoBehaviour
{
	public delegate void RewardVideoCompletedCallback(string location, int reward);
}
