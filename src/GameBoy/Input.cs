/*
 * A GameBoy-namespace component derived from SingletoneMonoBehaviour<Input> whose Update does
 * nothing.
 */
using UnityEngine;

namespace GameBoy
{
    public class Input : SingletoneMonoBehaviour<Input>
    {
        void Update()
        {
            
        }
    }
}
