/*
 * Lets a button switch between the Capitalism Main Scene and the Invest Scene once MainClass
 * reports stock access; the button is checked every three seconds and polling stops once it
 * becomes interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {
    private MainClass main;
    private Button button;
    private void Start()
    {
        main = MainClass.mc;
        button = gameObject.GetComponent<Button>();
        InvokeRepeating("CheckStockAccess", 0f, 3);
    }
    public void loadlevel(int leveltoload)
    {
        // Switching does nothing while stock access is locked, or when the active scene is neither
        // of the two.
        main = Camera.main.GetComponent<MainClass>();
        if (main.StockAccess)
        {
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Invest Scene"))
            {
                SceneManager.LoadScene("Capitalism Main Scene");
            }
            else if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Capitalism Main Scene"))
            {
                SceneManager.LoadScene("Invest Scene");
            }
        }
    }
    private void CheckStockAccess()
    {
        if (this.main.StockAccess)
        {
            button.interactable = true;
            CancelInvoke("CheckStockAccess");
        }
        else
        {
            this.button.interactable = false;
        }
    }
}
