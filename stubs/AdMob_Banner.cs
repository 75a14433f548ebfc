// Stand-in for the ad banner (not the ad service): a script with no members, since the game calls none.
using UnityEngine;

public class AdMob_Banner : MonoBehaviour { }
