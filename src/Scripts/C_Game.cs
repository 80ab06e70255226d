/*
 * Runs the app's top-level flow from pointer raycasts in Update. A press on a button shrinks it
 * and fires its action on release, and a press on a bubble pops it. Outside the menu, a press on
 * an item starts a drag that is judged on release. When a drop completes a location, the location
 * is recorded, eight bubbles appear and the Zadergka coroutine loads the next location. m_isMenu
 * gates gameplay input, and m_WaitNewlevel keeps the end-of-level sequence from starting twice.
 * Other scripts reach this object through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using AdmobAds;


public class C_Game : MonoBehaviour {
	public GameObject mh_Menu;
	public GameObject mh_Game;
	Ray m_ray;
	RaycastHit m_hit;
	C_Item mc_item;
	public C_Locations mc_locations;
	public C_Sound mc_Sound;
	bool m_isMenu;
	Transform m_Button;
	bool m_ButtonPress;
	bool m_WaitNewlevel;
	bool m_ShowBanner;
	public List<GameObject> ml_bubbles = new List<GameObject>();
	public List<GameObject> ml_bubblesScene = new List<GameObject>();
	public GameObject mh_stars;

	public static C_Game instance { get; private set; }

	void Awake() {
		// Set in Awake so that other scripts can use it from their Start onward; if several
		// instances exist, the last one to wake is kept.
		instance = this;
	}

	void ZadergkaZvuka() {
		mc_Sound.PlayLocation(0);
	}

	// Use this for initialization
	void Start () {
		mh_Menu.SetActive(true);
		mh_Game.SetActive(false);
		m_isMenu = true;
		// Starts a push service and logs a launch screen view to analytics.
		PsvPushService.Instance.PSInit("icon_app", "New Message!", string.Empty);
		GoogleAnalytics.Instance.LogScreen("Puzzle Cars and Truks - Run");
	}
	
	// Update is called once per frame
	void Update () {
		// Button and bubble presses are handled in the menu and in the game, with a ray up to 100
		// units; the item ray below reaches only 50.
		if (Input.GetMouseButtonDown(0)) {
			m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(m_ray, out m_hit, 100)) {
				if (m_hit.collider.CompareTag("Button")) {
              	    m_ButtonPress = true;
                    // The pressed button is remembered here, so the click fires on release even if
                    // the pointer has moved off it.
                    m_Button = m_hit.collider.transform;
                    m_Button.localScale = new Vector3(0.7f, 0.7f, 1);
				}
				else if (m_hit.collider.CompareTag("bubble")) {
                    // The integer Random.Range excludes its upper bound, so the sound is clip 6, 7
                    // or 8.
                    mc_Sound.PlayAction(Random.Range(6, 9));
                    Destroy(m_hit.collider.gameObject);
                }
			}
		}
		if (Input.GetMouseButtonUp(0)) {
            if (m_ButtonPress) {
                DoClick(m_Button.GetComponent<C_Buttons>().Click());
            }
            // Cleared on every release, so one press gives at most one click.
            m_ButtonPress = false;
        }
		if (!m_isMenu) {
			if (Input.GetMouseButtonDown(0)) {
				m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(m_ray, out m_hit, 50)) {
					if (m_hit.collider.CompareTag("Item")) {
						mc_item = m_hit.collider.GetComponent<C_Item>();
						// Stopping the item's return and shrink coroutines keeps them from
						// fighting the drag; the location also resets its hint timer.
						mc_item.f_StopCoroutines();
						mc_locations.mc_location.f_ShowHint();
					}
				}				
			}
			if (Input.GetMouseButtonUp(0) && mc_item != null) {
				// On release the dropped item is judged against its point and mc_item is cleared,
				// which ends f_Move.
				mc_locations.mc_location.f_CompareItem(mc_item);
				// m_WaitNewlevel stays true until Zadergka finishes or Back is pressed, so
				// releases during the wait of about seven seconds do not repeat the sequence.
				if (mc_locations.mc_location.f_isEndLoc() && !m_WaitNewlevel) {
					m_WaitNewlevel = true;
					mc_Sound.PlayAction(2);
					mc_locations.f_SaveInList();
					f_PullBubbles();
					// It is started by name so that the Back button's StopCoroutine("Zadergka")
					// can cancel it.
					StartCoroutine("Zadergka");
				}
				mc_item = null;
			}

			if (Input.GetMouseButton(0) && mc_item != null) {
				mc_item.f_Move();
			}
		}
	}

	void f_PullBubbles () {
		// One prefab is chosen at random and all eight copies use it, placed with x in [-1.37,
		// 0.7], y in [-0.35, 0.7] and z of 1. Each copy is tracked in ml_bubblesScene so that Back
		// or Zadergka can destroy it later.
		var bubble = ml_bubbles[Random.Range(0, ml_bubbles.Count)];
		for (var i = 0; i < 8; i++) {			
			var b = GameObject.Instantiate(bubble, new Vector3(UnityEngine.Random.Range(-1.37f, 0.7f), UnityEngine.Random.Range(-0.35f, 0.7f), 1), Quaternion.identity);			
			ml_bubblesScene.Add(b);
			b.GetComponent<C_Bubble>().f_Pull();
		}
	}
	
	void DoClick(C_ButtonTypes.me_ButtonType me_ButtonType) {
        if (me_ButtonType == C_ButtonTypes.me_ButtonType.Play) {
            mc_Sound.PlayAction(0);
            // The menu switches to the game only after the fade ends, so m_isMenu stays true and
            // item input stays off during the fade.
            StartCoroutine(Blackout(false));
            m_ShowBanner = true;
            C_StartGoogle.f_InterStart();
        }
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.Back) {
			// Back destroys the spawned bubbles, cancels a pending level change and returns to the
			// menu with menu music, clip 0.
			for (var i = 0; i < ml_bubblesScene.Count; i++) {
				Destroy(ml_bubblesScene[i]);
			}
			ml_bubblesScene.Clear();
			m_WaitNewlevel = false;
			StopCoroutine("Zadergka");
			mh_Menu.SetActive(true);
			mh_Game.SetActive(false);
			m_isMenu = true;
			mc_Sound.PlayAction(5);
			mc_Sound.PlayLocation(0);
		}
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.SoundOn) {
            mc_Sound.PlayAction(1);
            // The SoundOn button passes false, which mutes sound; SoundOff passes true, which
            // unmutes it.
            mc_Sound.ChangeSound(false);
        }
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.SoundOff) {
            mc_Sound.PlayAction(1);
            mc_Sound.ChangeSound(true);
        }
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.Buy) {
			mc_Sound.PlayAction(1);
			Application.OpenURL("market://details?id=com.DranoVik.TrainPuzzlesPRO");
        }
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.Exit) {
            Application.Quit();            
        }
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.Like) {
            mc_Sound.PlayAction(1);
            Application.OpenURL("market://details?id=com.DranoVik.TrainPuzzles");
        }
        else if (me_ButtonType == C_ButtonTypes.me_ButtonType.Studio) {
            mc_Sound.PlayAction(1);
            Application.OpenURL("market://search?q=pub:%22Baby Puzzles%22");
        }
	}

	/// <summary>
	/// Raises the alpha of the material on a renderer under the main camera by 0.04 each frame, so
	/// a fade from 0 takes 25 frames. It then shows the game and calls f_NextLocation, whose own
	/// fade skips its rise because alpha is already at 1, picks a location and fades out.
	/// </summary>
	IEnumerator Blackout(bool inverse) {
		Material tempMaterial = Camera.main.GetComponentInChildren<Renderer>().material;
		Color tempColor = tempMaterial.GetColor("_Color");
		if (!inverse) {
			while (tempColor.a < 1) {
				yield return new WaitForEndOfFrame();
				tempColor.a += 0.04f;
				tempMaterial.SetColor("_Color", tempColor);
			}
			mh_Menu.SetActive(false);
			mh_Game.SetActive(true);
			m_isMenu = false;
			mc_locations.f_NextLocation();
			mc_Sound.PlayLocation(1);
		} else {
			if (inverse) {
				while (tempColor.a > 0) {
					yield return new WaitForEndOfFrame();
					tempColor.a -= 0.04f;
					tempMaterial.SetColor("_Color", tempColor);
				}
			}
		}
	}

	/// <summary>
	/// Waits 5 s, then acts only if the player is still in the game. It clears the bubbles, loads
	/// the next location 1 s later and allows a new end-of-level 1 s after that.
	/// </summary>
	IEnumerator Zadergka() {
		yield return new WaitForSeconds(5);
		if (!m_isMenu) {
			for (var i = 0; i < ml_bubblesScene.Count; i++) {
				Destroy(ml_bubblesScene[i]);
			}
			ml_bubblesScene.Clear();
            C_StartGoogle.f_InterStart();
			yield return new WaitForSeconds(1);
			mc_locations.f_NextLocation();
			yield return new WaitForSeconds(1);
			m_WaitNewlevel = false;
		}
	}	
	IEnumerator f_ShowBanner() {
		yield return new WaitForSeconds(60);
		m_ShowBanner = true;
	}
}
