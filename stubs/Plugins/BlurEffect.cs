// Stand-in for the BlurEffect image effect (Unity Standard Assets) that sits on the UI camera; only switched on and
// off (enabled), and with no rendering it blurs nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
