// Stand-in for the Facebook sign-in manager.
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public void Init()
	{
	}
}
