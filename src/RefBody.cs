/*
 * Per-body flags for ownership and the console id.
 */
using UnityEngine;

namespace xLib.xProject
{
    public class RefBody : MonoBehaviour
    {
        public bool isMine;
        public int idConsole;
    }
}
