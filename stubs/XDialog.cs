// Stand-in for the XDF dialog library (XDF.XDialog): an empty component.
using UnityEngine;

namespace XDF
{
    public class XDialog : MonoBehaviour
    {
    }
}
