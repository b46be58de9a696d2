// Stand-in for the Standard Assets MouseLook script: nothing of its own, PlayerHealth only turns it off.
using UnityEngine;

public class MouseLook : MonoBehaviour {
}
