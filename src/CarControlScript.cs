/*
 * Drives a player car that keeps moving along world X at no less than minSpeed. Each frame it
 * reads the on-screen Gas and Brake controls and device tilt to set the Rigidbody velocity, spin
 * the wheels, lean the body and raise the engine pitch. Start must run first: it loads per-car
 * upgrades and colour from PlayerPrefs and finds the controls that SetSpeed reads. Score grows
 * with speed until a hard hit on an AI car sets gameOver, which stops Update; a coroutine then
 * banks half the score and pauses time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class CarControlScript : MonoBehaviour {
	 public float torque;
	 public float turnTorque;
	 public float brakeS;
	 public float tempTorque;
	 public float tempTurnTorque;
	 public float maxSpeed;
	 public float minSpeed=8;
	 public float tempMinSpeed=8;
	 public float defaultMaxSpeed;
	 public float defaultTorque;
	 public float defaultTurnTurque;

	 public Transform[] wheels;
	 public Transform body;
	 public GameObject explosion;
	 public GameObject hit;
	 public GameObject overScreen;
	
	 private bool gameOver=false;
	 private bool combo=false;
	
	 public float speed;
	 private GasScript gas;
	 private ReverseScript brake;
	
	 public Text pointText;
	 public Text speedText;  
	 public float score;
	 private int comboPoint=1;
	 public int[] pitchVolumes; 
	 private int cnt=0;
	 private int cnt2=12;
	
	 private float timer=2.5f;
	
	 void  Awake (){
		// InternalShowOverScreen leaves timeScale at 0, and timeScale persists across scene loads,
		// so it is reset here.
		Time.timeScale=1;
	 }
	
	 void  Start (){
		pitchVolumes = new int[]{8,9,10,14,16};
		int player = PlayerPrefs.GetInt("selectedCar");
		// Tints the first of material slots 0, 4 and 1, checked in that order, whose name is
		// "Color"; sharedMaterials edits the shared asset, not a per-renderer copy.
		if(GameObject.FindGameObjectWithTag("BodyColor").GetComponent<Renderer>().sharedMaterials[0].name=="Color"){
			GameObject.FindGameObjectWithTag("BodyColor").GetComponent<Renderer>().sharedMaterials[0].SetColor("_DiffuseColor",PlayerPrefsX.GetColor("Car"+player+"ColorCode"));
		}else if(GameObject.FindGameObjectWithTag("BodyColor").GetComponent<Renderer>().sharedMaterials[4].name=="Color"){
			GameObject.FindGameObjectWithTag("BodyColor").GetComponent<Renderer>().sharedMaterials[4].SetColor("_DiffuseColor",PlayerPrefsX.GetColor("Car"+player+"ColorCode"));
		}else if(GameObject.FindGameObjectWithTag("BodyColor").GetComponent<Renderer>().sharedMaterials[1].name=="Color"){
			GameObject.FindGameObjectWithTag("BodyColor").GetComponent<Renderer>().sharedMaterials[1].SetColor("_DiffuseColor",PlayerPrefsX.GetColor("Car"+player+"ColorCode"));
		}

		// Upgrades are stored as integers and divided by 15, so a bonus of 30 adds 2 to maxSpeed.
		maxSpeed = defaultMaxSpeed + PlayerPrefs.GetInt ("Car" + player + "BonusSpeed") / 15f;
		turnTorque = PlayerPrefs.GetInt ("Car" + player + "BonusSteer") / 15f;
		torque = defaultTorque;
		brakeS = torque+PlayerPrefs.GetInt ("Car" + player + "BonusSpeed") / 15f;
		gas=GameObject.Find("Gas").GetComponent<GasScript>();
		brake=GameObject.Find("Brake").GetComponent<ReverseScript>();
		// The boost starts 3 above torque and decays while gas is held.
		tempTorque = torque + 3;
		tempTurnTorque = turnTorque + 6;
	}
	
	 void  Update (){
		if(!gameOver){
			score+=speed*Time.deltaTime;
			SetSpeed();
			SetOthers();
			SetCarPitch(speed);
		}
	}
	
	 void  SetSpeed (){		
		if(speed<maxSpeed&&gas.touched){
			// Holding gas drains the boost by 0.4 per second until it is no more than 2.8; with
			// torque 5 that takes about 13 seconds, and releasing gas restores it.
			if(tempTorque>2.8f){
				tempTorque-=Time.deltaTime/2.5f;
			}

			speed=GetComponent<Rigidbody>().velocity.x+tempTorque*Time.deltaTime * gas.GetMotor();
		} else {
			tempTorque=torque+3;
			// Coasting loses tempTorque/20 per second, e.g. 0.4 when tempTorque is 8.
			speed=GetComponent<Rigidbody>().velocity.x-((tempTorque/10)*(Time.deltaTime/2));
		}
		
		// Braking applies only above minSpeed and replaces the gas or coast result computed above.
		if(GetComponent<Rigidbody>().velocity.x>minSpeed&&brake.touched){
			speed=GetComponent<Rigidbody>().velocity.x+brakeS*Time.deltaTime*brake.GetMotor();
		}
		if(speed<minSpeed){
			speed=minSpeed;
		}
		
		// Vertical velocity is zeroed, and sideways Z speed is driven by tilt scaled by speed plus
		// turnTorque, so steering sharpens as the car speeds up.
		GetComponent<Rigidbody>().velocity=new Vector3(speed,0,GetComponent<Rigidbody>().velocity.y+(speed+turnTorque)*Input.acceleration.x*-1);
		foreach (Transform wheel in wheels) {
			wheel.Rotate(new Vector3(speed/1.6f,0,0));
		}
		
		// The readout shows speed times 5, truncated.
		speedText.text = ((int)(speed * 5)).ToString();
	}
	
	 /// <summary>
	 /// Keyboard counterpart of SetSpeed: it uses base torque and the Vertical and Horizontal axes,
	 /// with no decaying boost and no brake.
	 /// </summary>
	 void  SetSpeedUsingKeyboard (){
		if(speed<maxSpeed&&Input.GetAxis("Vertical")>0){
			speed=GetComponent<Rigidbody>().velocity.x+torque*Time.deltaTime * Input.GetAxis("Vertical");
		}else{
			speed=GetComponent<Rigidbody>().velocity.x-((torque/20)*(Time.deltaTime/2));
		}
		if(speed<minSpeed){
			speed=minSpeed;
		}
		
		GetComponent<Rigidbody>().velocity=new Vector3(speed,0,GetComponent<Rigidbody>().velocity.y+(torque/2.3f)*Input.GetAxis("Horizontal")*-1);
		
		foreach (Transform wheel in wheels) {
			wheel.Rotate(new Vector3(speed/1.6f,0,0));
		}
	}
	
	 void  SetOthers (){
		float dir = 0;
		dir=9*Input.acceleration.x;
		
		if(1.1f*Input.acceleration.x>0.05f||1.1f*Input.acceleration.x<-0.05f){
			// Euler z lies in 0..360, so this allows more lean only within 5 degrees of upright.
			if(body.rotation.eulerAngles.z>355||body.rotation.eulerAngles.z<5){
				if(1.5f*Input.acceleration.x!=0){
					body.Rotate (new Vector3 (0, 0, dir));
				}
			}
		} if(1.1f*Input.acceleration.x<0.01f){
			if(1.1f*Input.acceleration.x>-0.01f){
				if(body.rotation.eulerAngles.z!=0||body.rotation.eulerAngles.z!=360){
					if(body.rotation.eulerAngles.z>340){
						body.Rotate(new Vector3(0,0,(360-body.rotation.eulerAngles.z)/5));
					} else body.Rotate(new Vector3(0,0,-body.rotation.eulerAngles.z/5));
				}
			}
		}
	}
	
	 void  SetOthersUsingKeyboard (){
		float dir = 0;
		dir=4*Input.GetAxis("Horizontal")*-1;
		if(Input.GetAxis("Horizontal")>0.05f||Input.GetAxis("Horizontal")<-0.05f){
			if(body.rotation.eulerAngles.z>357||body.rotation.eulerAngles.z<3){
				if(Input.GetAxis("Horizontal")!=0){
					body.Rotate (new Vector3 (0, 0, dir));
				}
			}
		} else if(Input.GetAxis("Horizontal")<0.01f&&Input.GetAxis("Horizontal")>-0.01f){

			if(body.rotation.eulerAngles.z!=0||body.rotation.eulerAngles.z!=360){
				if(body.rotation.eulerAngles.z>340){
					body.Rotate(new Vector3(0,0,(360-body.rotation.eulerAngles.z)/3));
				} else body.Rotate(new Vector3(0,0,-body.rotation.eulerAngles.z/2));
			}
		}
	}
	
	 void  OnCollisionEnter ( Collision col  ){
		if(col.gameObject.tag=="AICar"){
				// A relative impact speed above 12 ends the run; slower hits only spawn the hit
				// effect.
				if(col.relativeVelocity.magnitude>12){
					ContactPoint contactPoint = col.contacts[0];
					Quaternion rot = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
					Vector3 pos = contactPoint.point;
					Instantiate(explosion, pos,rot);
					gameOver=true;
					StartCoroutine(ShowOverScreen());
				} else {
					ContactPoint contactPoint = col.contacts[0];
					Quaternion rot = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);
					Vector3 pos = contactPoint.point;
					Instantiate(hit, pos,rot);
				}
		}
		
	}
	
	IEnumerator ShowOverScreen(){
		// The one-second wait runs on scaled time before timeScale is set to 0.
		yield return new WaitForSeconds(1f);
		InternalShowOverScreen();
	}
	
	 void  InternalShowOverScreen (){
		GetComponent<AudioSource>().volume=0;
		// Integer division pays half the score, e.g. 1000 gives 500 money.
		overScreen.transform.Find("Score").GetComponent<Text>().text=((int)score/2).ToString();
		PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")+(int)score/2);
		overScreen.SetActive(true);
		Time.timeScale=0;
	}
	
	 void  OnTriggerEnter ( Collider col  ){
		// The collided flag makes each trigger object score once, and the object must carry
		// AddConstantForce.
		if(!col.gameObject.GetComponent<AddConstantForce>().collided){
			col.gameObject.GetComponent<AddConstantForce>().collided=true;
			pointText.gameObject.SetActive(true);
			if(!combo){
				comboPoint=1;
				pointText.text="100";
				combo=true;
			} else {
				// Restarting HideText keeps the combo alive while hits arrive within timer (2.5 s)
				// of each other.
				StopCoroutine("HideText");
				comboPoint++;
				pointText.text="Combo! 100x"+comboPoint;
				combo=true;
			}
			
			StartCoroutine("HideText");
		}
		
	}
	
	 IEnumerator  HideText (){
		yield return new WaitForSeconds(timer);
		combo=false;
		pointText.gameObject.SetActive(false);
	}
	
	 /// <summary>
	 /// Fades pointText between two colours in about 0.42 s; the local speed hides the field.
	 /// </summary>
	 IEnumerator  LerpText ( Color fromLerp ,   Color toLerp  ){
		
		float tParam=0f;
		float speed=2.4f;
		while(tParam<1){
			tParam+=Time.deltaTime*speed;
			pointText.color=Color.Lerp(fromLerp,toLerp,tParam);
			yield return null;
		}
	}
	
	 /// <summary>
	 /// Inside (1.89, 2.75) pitch is 1.9 plus (speed - baseline)/6, since cnt2 is 12: a baseline of
	 /// 8 at speed 12 gives about 2.57. Once pitch leaves that range it drops to 1.9 and the
	 /// current speed becomes the new baseline, so the pitch climbs in steps.
	 /// </summary>
	 void  SetCarPitch ( float mSpeed  ){
		if(GetComponent<AudioSource>().pitch<2.75f&&GetComponent<AudioSource>().pitch>1.89f){

			GetComponent<AudioSource>().pitch=1.9f+(mSpeed-tempMinSpeed)/(cnt2-6);
		}
		else {
			GetComponent<AudioSource>().pitch=1.9f;
			tempMinSpeed=mSpeed;
			cnt++;
		}
	}
}
