/*
 * Holds no behaviour: its constructor and private StartManager are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour {
    public Manager()
    {

    }
    private void StartManager()
    {

    }
}
