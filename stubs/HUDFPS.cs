// Stand-in for the HUDFPS frame-rate display script, which the game only finds and switches off.
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
}
