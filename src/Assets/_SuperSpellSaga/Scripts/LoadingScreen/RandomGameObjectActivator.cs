/*
 * On Start, switches on exactly one randomly chosen GameObject from the Random array, and does
 * nothing if the array is null or empty.
 */
namespace Assets._SuperSpellSaga.Scripts.LoadingScreen
{
    using UnityEngine;

    public class RandomGameObjectActivator : MonoBehaviour
    {
        public GameObject[] Random;
        
        
        void Start()
        {
            if (null != this.Random && 0 != this.Random.Length)
            {
                // The integer overload excludes its upper bound, so index lies between 0 and
                // Length - 1.
                var index = UnityEngine.Random.Range(0, this.Random.Length);
                Random[index].SetActive(true);
            }
        }
    }
}
