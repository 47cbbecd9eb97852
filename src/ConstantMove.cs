/*
 * Drives the player car forward along its local z axis and pays out at the end of each run. Start
 * reads this car's acceleration and top speed from PlayerPrefs and runs a 3-2-1-GO countdown that
 * sets started. After that, FixedUpdate changes speed.z from the _accel and braked inputs set
 * through SetAccel and SetBrake, and Update moves the transform by that speed every frame. Once
 * isOver is true, speed decays to zero and OpenEndPanel turns VehicleControl's score, its near
 * count and the distance into money added to totalMoney.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class ConstantMove : MonoBehaviour 
{
	
	//UI
	public float _accel; //direct proportion for giving speed.
	public Text speedText;
	public Text distanceText;
	public Vector3 speed = new Vector3(0f, 0f, -10f); //current speed
	public float topSpeed = 50f;
	public float minSpeed = 10f;
	private float accelVal = 12f;
	public bool isOver = false;
	public bool started = false;
	public Text cd;
	private Vector3 startPos;
	public float distance = 0f;
	public bool braked = false;
	public float highSpeed = 0f;
	public RectTransform hsPanel;
	public Text hsText;
	private Rect rectTrans;

	//end panel
	public GameObject endPanel;
	public Text scoreP;
	public Text nearP;
	public Text distP;
	public Text scoreT;
	public Text nearT;
	public Text distT;
	public Text total;

	private Transform thisTransform;  

	
	void Awake (){
		thisTransform = transform;
		rectTrans = hsPanel.parent.GetComponent<RectTransform>().rect;
	}
	
	void Start () {
		// Keys are the selected car index followed by a suffix, so car 2 reads "2Ac" and "2maxSp".
		// A missing key returns 0.
		accelVal = PlayerPrefs.GetFloat(PlayerPrefs.GetInt("selectedCar") + "Ac");
		topSpeed = PlayerPrefs.GetFloat(PlayerPrefs.GetInt("selectedCar") + "maxSp");
		StartCoroutine(Started ());


	}

	IEnumerator Started () {	
		cd.DOFade(1f, .35f).OnComplete(delegate {cd.DOFade(0f, .1f);});
		cd.text = "3";

		yield return new WaitForSeconds(0.5f);

		cd.DOFade(1f, 0.45f).OnComplete(delegate {cd.DOFade(0f, .1f);});
		cd.text = "2";

		yield return new WaitForSeconds(0.5f);

		cd.DOFade(1f, .45f).OnComplete(delegate {cd.DOFade(0f, .1f);});
		cd.text = "1";

		yield return new WaitForSeconds(0.5f);

		cd.DOFade(1f, .45f).OnComplete(delegate {cd.DOFade(0f, .1f).SetDelay(0.4f);} );
		StartCoroutine(MoveCo(transform.GetChild(0), transform.GetChild(1).localPosition, 2f));
		cd.text = "GO!";
		// startPos is only taken at GO, so distance counts from here rather than from where the
		// scene started.
		started = true;
		startPos = transform.position;
	}

	void Update () {
		transform.Translate(speed* Time.deltaTime, Space.Self);
		// The displayed number is twice the z speed, truncated; for example, speed.z 25.7 shows
		// 51.
		speedText.text = ((int) Mathf.Abs(speed.z*2)).ToString();
	}

	void FixedUpdate () {
		if (!isOver && started){
			if (_accel > 0 && !braked && speed.z < topSpeed){
				// The gain shrinks as speed nears topSpeed. With topSpeed 50, accelVal 12, speed
				// 20 and _accel 1, the step is deltaTime * 30 / 10, which is 3 per second.
				speed.z = speed.z + (_accel * Time.deltaTime * ((topSpeed - speed.z) / (120f/accelVal)));
			}else if (braked && speed.z >= minSpeed){
				// Braking removes topSpeed/1.5 per second, such as 33.3 at topSpeed 50, and stops
				// once speed falls below minSpeed.
				speed.z = speed.z - (Time.deltaTime * topSpeed / 1.5f);
			}
			else if (_accel == 0f && Mathf.Abs(speed.z) > minSpeed){
				// With no throttle, the car coasts down at 2 units per second.
				speed.z = speed.z - (Time.deltaTime * 2f);
			}

			// A step in any branch can dip under the floor, so speed.z is raised back to minSpeed
			// whenever its magnitude is smaller.
			if (Mathf.Abs(speed.z) < minSpeed){
				speed.z = minSpeed;
			}

			// Distance is the z travel since GO divided by 300. For example, 600 units gives 2.00,
			// which is shown with two decimals and labelled KM on the end panel.
			distance = (transform.position.z - startPos.z)/300;
			distanceText.text = string.Format("{0:0.00}", distance);
		} else if (speed.z > 0f && started){
			speed.z = speed.z - (Time.deltaTime * 20f);
		} else if (isOver && speed.z <= 0f){
			OpenEndPanel ();
		}


		// The high-speed panel slides in while speed.z is above 50 and times the streak. Dropping
		// to 50 or below hides the panel and resets the timer.
		if (speed.z > 50f){
			if (!hsPanel.gameObject.activeInHierarchy) {
				hsPanel.gameObject.SetActive(true);
				// For example, a parent 800 wide and a panel 200 wide give a target x of -400 +
				// 100 = -300.
				hsPanel.DOAnchorPosX(((-(rectTrans.width/2)) + hsPanel.rect.width/2), 0.2f);
			}
			highSpeed += Time.deltaTime;
			hsText.text = string.Format("{0:0.00}", highSpeed)+"s";
		}else{
			if (hsPanel.gameObject.activeInHierarchy) {
				hsPanel.gameObject.SetActive(false);
				hsPanel.DOAnchorPosX(((-(rectTrans.width/2)) - hsPanel.rect.width/2), 0.2f);
			}
			highSpeed = 0f;
		}

	}

	public void OpenEndPanel (){
		// FixedUpdate keeps calling this on every step after the car stops, so this guard makes
		// the payout happen once.
		if (!endPanel.activeInHierarchy){
			int scoreInt = (int) (GetComponent<VehicleControl>().scoreInt / 20f);
			int nearInt = GetComponent<VehicleControl>().nearCount * 50;
			int distInt = (int)(distance * 10);
			scoreP.text = "+"+scoreInt;
			nearP.text = "+"+nearInt;
			distP.text = "+"+distInt;
			scoreT.text = ((int)(GetComponent<VehicleControl>().scoreInt)).ToString();
			nearT.text = GetComponent<VehicleControl>().nearCount.ToString();
			distT.text = string.Format("{0:0.00}", distance) + " KM";
			// Payout example: a score of 400 gives 20, 3 near passes give 150, and a distance of
			// 2.57 gives 25, for a total of 195 added to totalMoney.
			total.text = "+" +(scoreInt + nearInt + distInt);
			print (scoreInt + nearInt + distInt);
			PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") + (scoreInt + nearInt + distInt));
			endPanel.SetActive(true);
			StartCoroutine(ShowAds());
		}
	}
	
	IEnumerator ShowAds (){
		// The ad waits half a second after the panel appears and is skipped if none is ready.
		yield return new WaitForSeconds(0.5f);
		if (Advertisement.IsReady()) {
			Advertisement.Show ();
		}
	}
	
	public void SetAccel(float val){
		_accel = val;
	}

	public void SetBrake(bool val){
		braked = val;
	}
	
	/// <summary>
	/// Pushes obj along its local z by 0.12 per physics step, easing linearly to zero over time
	/// seconds; halfway through, it moves 0.06 per step.
	/// </summary>
	IEnumerator MoveCo (Transform obj, Vector3 endPos, float time){
		float elapsedTime = 0;
		Vector3 startPos = obj.localPosition;
		
		while (elapsedTime < time)
		{   
			Vector3 speed = Vector3.Lerp(new Vector3(0f,  0f, 0.12f), Vector3.zero, elapsedTime/time);
			obj.Translate(speed);
			
			
			elapsedTime += Time.deltaTime;
			
			yield return new WaitForFixedUpdate ();
		}
	}
}
