/*
 * A Unity component in the GameBoy namespace with empty Start and Update methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameBoy
{
    public class GameBoy : MonoBehaviour
    {
        void Start()
        {

        }
        void Update()
        {
            
        }
    }
}
