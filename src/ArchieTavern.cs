/*
 * Tavern NPC that on activation runs a donation dialog, picked by whether the player has already
 * donated, and after it ends branches into a donation purchase, the rate-us panel or saving a
 * thank-you image. Purchase outcomes reach PurchaseAction through the shop's onItemBuy event.
 * Start uses the RoomSwitcher cached in Awake to place the NPC at the room's stay point and to
 * retarget its follower on each room switch.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class ArchieTavern : ActivatableNPC {

	/// <summary>
	/// Candidate dialog keys; one is picked at random each time the player says they want to
	/// donate.
	/// </summary>
	private List<string> donateDialogues = new List<string>{
		"archieRandomDonate1",
		"archieRandomDonate2",
		"archieRandomDonate3",
		"archieRandomDonate4",
		"archieRandomDonate5"
	};

	private const string DONATE_DIALOG = "archieDonate";
	private const string DONATED_DIALOG = "archieDonated";
	private const string DONATE_IMAGE_DIALOG = "archieDonateImage";

	private const string DONATE_RESULT = "donate";
	private const string WANT_DONATE_RESULT = "wantToDonate";
	private const string RATE_APP_RESULT = "rateApp";
	private const string SAVE_IMAGE_RESULT = "saveImage";

	private const string FAKE_DONATE_ANALYTICS = "FAKE_DONATE";

	public LocalizedAudioClip[] failSounds;

	public override void Awake() {
		base.Awake();
		roomSwitcher = FindObjectOfType<RoomSwitcher>();
	}

	protected override ActivationResult ActivateInternal() {
		// The result callback only records flags, and the branch runs in after, once the dialog
		// has finished. Each result overwrites all three flags, so the last reported result
		// decides.
		bool askForPurchase = false;
		bool rateApp = false;
		bool saveImage = false;
		DialogManager.RunDialog(Singleton<GameDataManager>.Instance.appState.isDonated ? DONATED_DIALOG : DONATE_DIALOG,
			result => {
				askForPurchase = result.Equals(WANT_DONATE_RESULT);
				rateApp        = result.Equals(RATE_APP_RESULT);
				saveImage      = result.Equals(SAVE_IMAGE_RESULT);
			},
			after: () => {
				if (askForPurchase) {
					var randomDialog = donateDialogues.GetRandomValue();
					var performPurchase = false;
					DialogManager.RunDialog(randomDialog, result => {
						performPurchase = result.Equals(DONATE_RESULT);
					}, after: ()=>{
						if(performPurchase){
							// Subscribing before BuyItem keeps the handler in place even if the
							// shop reports the outcome during the call; PurchaseAction removes it
							// again.
							DRADEROItemsShop.onItemBuy += PurchaseAction;
							DRADEROItemsShop.BuyItem(PurchaseItemType.BEER);
							Singleton<GameDataManager>.Instance.SaveAppState();
						}});
				} else if (rateApp) {
					Singleton<UIManager>.Instance.RateUsPanel.Show();
				} else if(saveImage){
					Singleton<Gallery>.Instance.SaveAndOpenImage("/DieWithGloryThanks.jpg");
				}
			});
		return ActivationResult.Successful;
	}

	public void PurchaseAction(PurchaseItemType itemType, PurchaseResult result)
	{
		if (result == PurchaseResult.SUCCESS)
		{
			if(itemType == PurchaseItemType.BEER){
				Singleton<GameDataManager>.Instance.appState.isDonated = true;
				if(Singleton<UIManager>.Instance.PurchasePicturePanel != null)
					Singleton<UIManager>.Instance.PurchasePicturePanel.Show(SaveDonateImageDialog);
			}
		}
		// Runs on every outcome, success or not, so each attempt leaves no handler behind.
		DRADEROItemsShop.onItemBuy -= PurchaseAction;
	}


	private void SaveDonateImageDialog()
	{
		var saveImage = false;
		DialogManager.RunDialog(DONATE_IMAGE_DIALOG,
			result => {
				saveImage      = result.Equals(SAVE_IMAGE_RESULT);
			},
			after: () => {
				if(saveImage){
					Singleton<Gallery>.Instance.SaveAndOpenImage("/DieWithGloryThanks.jpg");
				}
			});
	}

	public override ActivationResult Predict() {
		return ActivationResult.Successful;
	}

	public override void Start() {
		base.Start();
		roomSwitcher.onSwitched += OnRoomSwitched;
		InitializeStartPosition();
	}

	private void OnEnable() {
		DialogManager.onResultNodeEvent += PlayArchieVoiceOnDialogueResult;
	}

	private void OnDisable() {
		DialogManager.onResultNodeEvent -= PlayArchieVoiceOnDialogueResult;
	}

	private void PlayArchieVoiceOnDialogueResult(JSONNode node) {
		// Only result nodes of type lockedDialog react: the viking's speech sound is cut off and a
		// fail clip plays instead.
		if (node["type"] != null && node["type"].Value == "lockedDialog") {
			SceneManager.vikingSpeachSound.StopSpeachSound();
			PlayRandomFailDialogSound();
		}
	}

	private void InitializeStartPosition() {
		var stayPointTr = roomSwitcher.room.GetComponentInChildren<ArchieStayPoint>().transform;
		// Snaps to the stay point's x and y but keeps the NPC's own z, so its depth in the scene
		// is unchanged.
		transform.position = stayPointTr.position.change(z: transform.position.z);
		follower.target = stayPointTr;
	}

	private void OnRoomSwitched(LevelRoom fromRoom, LevelRoom toRoom) {
		// A null destination room leaves the follower heading to its previous target.
		if (toRoom != null) {
			follower.target = toRoom.GetComponentInChildren<ArchieStayPoint>().transform;
		}
	}

    private void PlayRandomFailDialogSound() {
        // The int overload of Random.Range excludes its upper bound, so with three clips the index
        // is 0, 1 or 2; the array needs at least one entry.
        var clip = failSounds[Random.Range(0, failSounds.Length)].GetValue();
        GetComponent<AudioSource>().PlayOneShot(clip.clip);
    }

	[SerializeField]
	private ArchieWalk follower;
	private RoomSwitcher roomSwitcher;
}
