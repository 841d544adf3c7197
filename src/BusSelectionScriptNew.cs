/*
 * Runs the bus selection screen: arrow buttons step a slot index from 1 to 6, each showing one bus
 * model, and BusStatus then shows the lock, buy button and price for that slot. Unlock states,
 * cash, engine upgrades and the chosen bus are all kept in PlayerPrefs, so purchases, the buy-all
 * route and rewarded videos persist between scenes. Buying runs through a confirm dialog before
 * cash is deducted. Selecting an unlocked bus saves it and loads the level stored for the current
 * mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BusSelectionScriptNew : MonoBehaviour {

	public Text cashText;
	public GameObject BuyButton;
	public GameObject Locked;
	public int[] busPrices;
	public Text BusPriceText;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject VideoButton;

	public GameObject Bus5;
	public GameObject Bus6;
	public GameObject Bus7;
	public GameObject Bus8;
	public GameObject Bus9;
	public GameObject Bus10;

	/// <summary>
	/// Slot index from 1 to 6; slot n shows the object in field Bus(n+4), so slot 1 is Bus5 and
	/// slot 6 is Bus10.
	/// </summary>
	private int currentBus;

	public GameObject unlockAll;

	public GameObject EngineUpgradeButton;
	public GameObject engineUpgradeParticle;
	public Text upgradetext;

	// Use this for initialization
	void Awake () 
	{
		cashText.text = " " + PlayerPrefs.GetInt("UserCash");

	}
	void Start () 
	{
		// The slot is set before UnlockAllEverything runs, because that method refreshes the lock
		// display for this slot.
		currentBus = 1;	
		if(PlayerPrefs.GetInt("InAppDone",0)== 1)
		{
			UnlockAllEverything();
		}

		Time.timeScale = 1.0f;
		HideAllBuses();
		Bus5.SetActive(true);
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Car2EngineStatus", 1);

	}

	public void unlockAllButtonClicked()
	{
		PlayClickSound();
		FindObjectOfType<CompleteProject.Purchaser>().BuyNonConsumable();
	}

	public void onSoomlaStoreInitialized()
	{
	}

	public void UnlockAllEverything()
	{
		
		PlayerPrefs.SetInt("Bus2Status", 1);
		PlayerPrefs.SetInt("Bus3Status", 1);
		PlayerPrefs.SetInt("Bus4Status", 1);
		PlayerPrefs.SetInt("Bus5Status", 1);
		PlayerPrefs.SetInt("Bus6Status", 1);

		PlayerPrefs.SetInt ("Car2EngineStatus", 1);
		PlayerPrefs.SetInt ("Car3EngineStatus", 1);
		PlayerPrefs.SetInt ("Car4EngineStatus", 1);
		PlayerPrefs.SetInt ("Car5EngineStatus", 1);
		PlayerPrefs.SetInt ("Car6EngineStatus", 1);

		BusStatus(currentBus);
		// If the reference has been destroyed but is not actually null, the object is looked up by
		// its scene name instead.
		if(unlockAll)
		{
			unlockAll.SetActive(false);
		}
		else if(unlockAll !=null)
		{
			GameObject.Find("unlockall").SetActive(false);
		}

	}

	// Update is called once per frame
	void Update () 
	{
		// These checks run every frame, so the arrows and video button always match the current
		// slot and ad readiness.
		if(currentBus == 1)
		{
			leftButton.SetActive(false);
		}
		else
		{
			leftButton.SetActive(true);
		}
		if(currentBus == 6)
		{
			rightButton.SetActive(false);
		}
		else
		{
			rightButton.SetActive(true);
		}
		if(Advertisement.IsReady())
		{
			VideoButton.SetActive(true);
		}
		else
		{
			VideoButton.SetActive(false);
		}
	}

	public void BackButtonClicked()
	{
		PlayClickSound();
		Application.LoadLevel("LevelSelection");
	}

	public void LeftButtonClicked()
	{
		PlayClickSound();
		// Each case shows the bus for the slot to the left, for example slot 3 shows Bus6, which
		// belongs to slot 2, before the index is decremented below.
		switch (currentBus) 
		{
		case 1:
			break;
		case 2:
			HideAllBuses();
			Bus5.SetActive(true);
			break;
		case 3:
			HideAllBuses();
			Bus6.SetActive(true);
			break;
		case 4:
			HideAllBuses();
			Bus7.SetActive(true);
			break;
		case 5:
			HideAllBuses();
			Bus8.SetActive(true);
			break;
		case 6:
			HideAllBuses();
			Bus9.SetActive(true);
			break;
		}

		if(currentBus ==1 )
		{
			currentBus = 6;
		}
		else
		{
			currentBus--;
		}
		BusStatus (currentBus);
	}

	private void HideAllBuses()
	{
		Bus5.SetActive (false);
		Bus6.SetActive (false);
		Bus7.SetActive (false);
		Bus8.SetActive (false);
		Bus9.SetActive (false);
		Bus10.SetActive (false);
	}

	public void RightButtonClicked()
	{
		PlayClickSound();
		// Each case shows the bus for the slot to the right, for example slot 1 shows Bus6 (slot
		// 2), before the index is incremented below.
		switch (currentBus) 
		{
		case 1:
			HideAllBuses();
			Bus6.SetActive(true);
			break;
		case 2:
			HideAllBuses();
			Bus7.SetActive(true);
			break;
		case 3:
			HideAllBuses();
			Bus8.SetActive(true);
			break;
		case 4:
			HideAllBuses();
		 	Bus9.SetActive(true);
			break;
		case 5:
			HideAllBuses();
			 Bus10.SetActive(true);
			break;
		case 6:
			break;
		}

		if(currentBus ==6)
		{
			currentBus = 1;
		}
		else
		{
			currentBus++;
		}
		BusStatus (currentBus);
	}

	private void BusStatus(int busNumber)
	{
		// Slot 1 is treated as owned. For other slots, an unset key reads as 0, which means
		// locked. The price index is the slot minus 2, so slot 3 shows busPrices[1]. A status
		// other than 0 or 1 changes nothing.
		if (busNumber != 1) {
			int busStatus = PlayerPrefs.GetInt ("Bus" + busNumber + "Status");
			if (busStatus == 0) 
			{
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				BusPriceText.text = busPrices [busNumber - 2] + "Xps";
			} 
			else if (busStatus == 1) 
			{
				HideLockAndResetPriceAfterInApp();
			}
		} else if (busNumber == 1) {
			HideLockAndResetPriceAfterInApp();
		}
	}

	public void BuyButtonClicked()
	{
		PlayClickSound();
		int userCash = PlayerPrefs.GetInt ("UserCash");
		// Price uses the same slot minus 2 index as BusStatus. Either dialog also hides the lock,
		// buy button and arrows.
		if(userCash >= busPrices[currentBus-2])
		{
			BuyDialog.SetActive(true);
			HideLockedButtons();
		}
		else
		{
			NotEnoughCashDialog.SetActive(true);
			HideLockedButtons();
		}
	}

	private void HideLockedButtons()
	{
		BuyButton.SetActive(false);
		Locked.SetActive(false);
		leftButton.SetActive(false);
		rightButton.SetActive(false);
	}
	private void ShowLockedButtons()
	{
		BuyButton.SetActive(true);
		Locked.SetActive(true);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
	}

	public void OkButtonNotEnoughCash()
	{
		PlayClickSound();
		NotEnoughCashDialog.SetActive(false);
		ShowLockedButtons();
		BusStatus (currentBus);
	}

	public void NoButtonClickedBuyDialog()
	{
		PlayClickSound();
		BuyDialog.SetActive(false);
		ShowLockedButtons();
	}
	public void YesButtonClickedBuyDialog()
	{
		PlayClickSound();
		BuyDialog.SetActive(false);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
		// The bus is marked owned before the price is deducted. For example, cash of 1000 and a
		// price of 300 leaves 700, which is saved and shown.
		PlayerPrefs.SetInt("Bus"+currentBus+"Status", 1);
		int userCash = PlayerPrefs.GetInt("UserCash");
		userCash -= busPrices[currentBus-2];
		PlayerPrefs.SetInt ("UserCash", userCash);
		cashText.text  = userCash+string.Empty;
		BusPriceText.text = string.Empty;
	}

	public void SelectButtonClicked()
	{
		PlayClickSound();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		int busStatus = PlayerPrefs.GetInt ("Bus" + currentBus + "Status");
		
		// For example, with SelectedMode 2 and CurrentLevel2 set to 4, the scene "Level4" is
		// loaded.
		if (busStatus == 1 || currentBus == 1) 
		{
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
			int mode = PlayerPrefs.GetInt ("SelectedMode");
			int levelToStart = PlayerPrefs.GetInt ("CurrentLevel" + mode); 
			GameObject.Find("Loading").GetComponent<Image>().enabled = true;
			Application.LoadLevel ("Level" + levelToStart);
		} 
		else 
		{
			BuyButtonClicked();
		}
	}

	public void EngineUpgradeButtonClicked()
	{
		int userCash = PlayerPrefs.GetInt("UserCash");
		print(userCash);
		// An upgrade costs a fixed 500 and marks the Car{slot}EngineStatus key. The particle
		// effect is switched off again by DisableParticle after 3 seconds.
		if(userCash >= 500)
		{
			userCash -= 500;
			cashText.text = userCash.ToString();
			PlayerPrefs.SetInt("UserCash",userCash);
			PlayerPrefs.SetInt("Car"+currentBus+"EngineStatus",1);
			engineUpgradeParticle.SetActive(true);
			StartCoroutine(DisableParticle());
		}
		else
		{
			NotEnoughCashDialog.SetActive(true);
		}
	}
	private IEnumerator DisableParticle() 
	{
		yield return new WaitForSeconds (3);
		engineUpgradeParticle.SetActive(false);
	}
		
	public void VideoButtonClicked()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo",options);
		}

	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished video earns a reward: 500 is added to the saved cash and shown. A
		// skipped or failed video grants nothing.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			int userCash = PlayerPrefs.GetInt("UserCash");
			userCash += 500;
			PlayerPrefs.SetInt("UserCash",userCash);
			cashText.text  = userCash+string.Empty;
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
	
	void PlayClickSound()
	{
		
		// An unset Sound key reads as 0, so the click plays by default.
		if (PlayerPrefs.GetInt ("Sound") == 0)
			GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
		else
		{
			
		}
		
	}

	private void HideLockAndResetPriceAfterInApp()
	{
		// Each element falls back to a lookup by scene name when its reference is destroyed but
		// not actually null.
		if(Locked)
		{
			Locked.SetActive (false);
		}
		else if(Locked != null)
		{
			GameObject.Find("locked").SetActive(false);
		}
		
		if(BuyButton)
		{
			BuyButton.SetActive (false);
		}
		else if(BuyButton != null)
		{	
			GameObject.Find("Buy").SetActive(false);
		}
		
		if(BusPriceText)
		{
			BusPriceText.text = string.Empty;
		}
		else if(BusPriceText != null)
		{
			GameObject.Find("BusPrice").GetComponent<Text>().text = string.Empty;
		}
	}
}
