// Stand-in for the Umeng analytics handler.
using UnityEngine;

public class UmengHandler : MonoBehaviour
{
}
