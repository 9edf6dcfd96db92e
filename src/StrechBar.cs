/*
 * Animates a horizontal fill bar by scaling this object's x and re-invoking setLoadBar on a timer,
 * and pays IncomePerFill times the owned amount each time the bar fills. It shares state with
 * PurchaseManager through PlayerPrefs keys prefixed with Name: amountBought, amountOfManagers,
 * hasManager and hasStartedManager. Without managers a fill runs once and the component disables
 * itself. With managers the loop restarts after each payout, and each manager shortens the steps
 * by a factor of 0.8.
 */
using UnityEngine;

public class StrechBar : MonoBehaviour {
	
	Transform image;
	public int StartingQuantity;
	float speed;
	public float filltime;
	public float IncomePerFill;
	public string Name;
	float jumpspersecond;
	float loaded;
	float amount;
	MainClass mainclass;
	bool hasManager; 

	void Awake () {
		if (Name == null || Name == string.Empty) {
			print ("The name of one of your fillbars is unassigned");
		}
		hasManager = bool.Parse (PlayerPrefs.GetString (Name + "hasManager", "false"));
		jumpspersecond = 20f;
		amount = PlayerPrefs.GetFloat (Name + "amountBought", StartingQuantity);
		// Writes the amount back so the key exists with StartingQuantity on first run, because
		// PurchaseManager reads it with a default of 0.
		PlayerPrefs.SetFloat (Name + "amountBought", amount);
		mainclass = Camera.main.GetComponent<MainClass>();
		image = gameObject.GetComponent<Transform> (); 
		if (hasManager) {
			setLoadBar ();
		}
	}

	void OnEnable () {
		amount = PlayerPrefs.GetFloat (Name + "amountBought", StartingQuantity);
		if (amount > 0) {
			bool hasStartedManager = bool.Parse (PlayerPrefs.GetString (Name + "hasStartedManager", "false"));
			if (!hasStartedManager) {
				setLoadBar ();
			}
			else {
				// A manager loop is already marked as started, so no new one is begun here.
				enabled = false; 
			}
		}
		else {
			enabled = false;
		}
	}

	public void setLoadBar () {
		amount = PlayerPrefs.GetFloat (Name + "amountBought", StartingQuantity);
		float amountOfManagers = PlayerPrefs.GetFloat (Name + "amountOfManagers", 0);
		// Each step fills speed of the bar. With filltime 2, speed is 0.025, and 20 steps per
		// second fill the bar in 2 seconds.
		speed = (1 / filltime) / jumpspersecond;
		hasManager = bool.Parse (PlayerPrefs.GetString (Name + "hasManager", "false"));
		float progress;
		if (amountOfManagers < 1) {
			progress = (1 / (speed * jumpspersecond));
		}
		else {
			// The result works out to filltime*0.8^managers seconds per fill: filltime 1 with 6
			// managers gives about 0.26.
			progress = (1 / (speed * (jumpspersecond / Mathf.Pow(.80f, amountOfManagers))));
			PlayerPrefs.SetString (Name + "hasManager", "true");
		}
		// Managed fills at or below 0.3 seconds skip the animation and pay on a timer, since
		// stepping that fast is not visible.
		if (progress > 0.3f || amountOfManagers < 1) {
			// Pays only once loaded passes 1 by one extra step, so the full bar shows for one step
			// before it resets.
			if (loaded >= 1 + speed) {
				mainclass.IncreaseDollars (IncomePerFill * amount);
				loaded = 0;
				image.localScale = new Vector3 (Mathf.Clamp (0, 0, 1), image.localScale.y, image.localScale.z);
				if (hasManager) {
					if (amount > 0) {
						setLoadBar ();
						PlayerPrefs.SetString (Name + "hasStartedManager", "true");
					} 
					else {
						enabled = false;
					} 
				} 
				else {
					enabled = false;
				}
			} 
			else {
				loaded += speed;
				image.localScale = new Vector3 (Mathf.Clamp (loaded, 0.0f, 1.0f), image.localScale.y, image.localScale.z);
				if (amountOfManagers >= 1) {
					// Each manager shortens the step delay by a factor of 0.8, so 2 managers step
					// every 0.05*0.64 = 0.032 seconds.
					Invoke ("setLoadBar", (1 / jumpspersecond) * Mathf.Pow(.80f, amountOfManagers));
					PlayerPrefs.SetString (Name + "hasStartedManager", "true");
					hasManager = true;	
					PlayerPrefs.SetString (Name + "hasManager", "true");
				} 
				else {
					Invoke ("setLoadBar", (1 / jumpspersecond));
					hasManager = false;
					PlayerPrefs.SetString (Name + "hasManager", "false");
				}
			}
		} 
		else {
			if (amountOfManagers >= 1) {
				image.localScale = new Vector3 (1, image.localScale.y, image.localScale.z);
				// On this fast path the bar stays full. AddDollarsWithStretchBar pays after
				// progress rounded to hundredths and then calls setLoadBar, which forms the loop.
				Invoke("AddDollarsWithStretchBar", Mathf.Round (progress * 100)/100);
				hasManager = true;
				PlayerPrefs.SetString (Name + "hasManager", "true");
			}
		}
	}

	void AddDollarsWithStretchBar () {
		if (amount > 0) {
			mainclass.IncreaseDollars (IncomePerFill * amount);
			setLoadBar ();
		} 
		else {
			print ("AMOUNT IS LESS THAN OR EQUAL TO ZERO IN ONE OF YOU STRECH BAR SCRIPTS");
		}
	}

	public void setWithManager () {
		amount = PlayerPrefs.GetFloat (Name + "amountBought", StartingQuantity);
		float amountOfManagers = PlayerPrefs.GetFloat (Name + "amountOfManagers", 0);
		speed = (1 / filltime) / jumpspersecond;
		hasManager = bool.Parse (PlayerPrefs.GetString (Name + "hasManager", "false"));
		bool hasStartedManager = bool.Parse (PlayerPrefs.GetString (Name + "hasStartedManager", "false"));
		// Begins a manager loop only when the started flag is unset, the item is owned, a manager
		// is bought and the component is disabled. The flag is set before the first step.
		if (!hasStartedManager && amount > 0 && amountOfManagers > 0 && !enabled) {
			PlayerPrefs.SetString (Name + "hasStartedManager", "true");
			if (loaded >= 1 + speed) {
				mainclass.IncreaseDollars (IncomePerFill * amount);
				loaded = 0;
				image.localScale = new Vector3 (Mathf.Clamp (0, 0, 1), image.localScale.y, image.localScale.z);
				if (hasManager) {
					if (amount > 0) {
						setLoadBar ();
						PlayerPrefs.SetString (Name + "hasStartedManager", "true");
					} 
					else {
						enabled = false;
					} 
				} 
				else {
					enabled = false;
				}
			} 
			else {
				loaded += speed;
				image.localScale = new Vector3 (Mathf.Clamp (loaded, 0.0f, 1.0f), image.localScale.y, image.localScale.z);
				if (amountOfManagers >= 1) {
					Invoke ("setLoadBar", (1 / jumpspersecond) * Mathf.Pow(.80f, amountOfManagers));
					PlayerPrefs.SetString (Name + "hasStartedManager", "true");
				} 
				else {
					Invoke ("setLoadBar", (1 / jumpspersecond));
				}
			}
		}
	}

	void OnApplicationQuit () {
		// Persists the in-memory flag so that Awake resumes the manager loop on the next launch.
		PlayerPrefs.SetString (Name + "hasManager", hasManager.ToString ());
	}
}
