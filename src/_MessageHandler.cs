/*
 * Shows queued notifications one at a time in a banner that grows, fades in, stays about five
 * seconds and then either shows the next queued message or shrinks away. NewMessage only enqueues;
 * a Checker poll once a second starts the sequence when nothing is showing, and close1 and close
 * chain further messages without collapsing the banner between them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ___message{
	public Sprite pic;
	public string text;
	}

public class __MessageHandler : MonoBehaviour {

	public LayoutElement box;
	/// <summary>
	/// Set in OnEnable; NewMessage reads it, so an enabled handler must exist in the scene first.
	/// </summary>
	public static __MessageHandler me;
	public TextMeshProUGUI TextObj;
	public Image pic;
	public float size;
	public Sprite defpic;
	public Queue<___message> msgs = new Queue<___message>();
	 
	public Color txtcolor = new Color( 0.8705f, 0.8705f, 0.8705f, 1);
	public Color txtcolornoa = new Color( 0.8705f, 0.8705f, 0.8705f, 0);

	/// <summary>
	/// True from the moment Checker starts a message until close finds the queue empty, which stops
	/// Checker from starting a second sequence.
	/// </summary>
	public bool inprog;

	void OnEnable(){
		me = this;
		box.preferredHeight = size;
		Invoke ("test", 4f);
		InvokeRepeating ("Checker", 1f, 1f);
		TextObj.color = txtcolornoa;
		pic.color = Color.clear;
		}
	public void test(){
		}
	public void Checker(){
		if (msgs.Count > 0 && !inprog) {
			inprog = true;
			___message m = msgs.Dequeue ();
			TextObj.text = m.text;
			pic.sprite = m.pic;
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 60, "time", 0.2f, "onupdate","sizeupdate", "ignoretimescale", true));
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.4f, "onupdate","sizeupdate2", "ignoretimescale", true));
			// A move by zero changes nothing and acts as a five-second timer whose completion
			// calls close1; ignoretimescale keeps these tweens running while the game is paused.
			iTween.MoveBy (gameObject, iTween.Hash ("z", 0, "time", 5f,"oncomplete","close1", "ignoretimescale", true));
			}
		}
	 void sizeupdate(float val){
		box.preferredHeight = val;
		// At a height of 1 or less the first child's image and outline are hidden, and they show
		// again once it grows.
		if (val <= 1) {
			gameObject.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = false;
			gameObject.transform.GetChild (0).gameObject.GetComponent<Outline> ().enabled = false;
			} else {
			gameObject.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = true;
			gameObject.transform.GetChild (0).gameObject.GetComponent<Outline> ().enabled = true;
			}
		}
	void sizeupdate2(float val){
		TextObj.color = new Color (txtcolor.r,txtcolor.g,txtcolor.b,val);
		pic.color = new Color (1,1,1,val);
		}
	public void close1(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, "time", 0.2f, "onupdate","sizeupdate2", "ignoretimescale", true));
		close ();
		}
	public void close(){
		if (msgs.Count > 0) {
			___message m = msgs.Dequeue ();
			TextObj.text = m.text;
			pic.sprite = m.pic;
			iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", 1f, "time", 0.4f, "onupdate","sizeupdate2", "ignoretimescale", true));
			iTween.MoveBy (gameObject, iTween.Hash ("z", 0, "time", 5f,"oncomplete","close1", "ignoretimescale", true));

			} else {
			iTween.ValueTo (gameObject, iTween.Hash ("from",  60, "to", 0, "time", 0.2f, "onupdate","sizeupdate", "ignoretimescale", true));
			inprog = false;
			}
		}
	public static void NewMessage(Sprite img, string txt, bool defpic){
		___message temp = new ___message ();
		temp.text = txt;
		temp.pic = img;
		// When defpic is true the given image is ignored and the handler's default sprite is used.
		if (defpic) {
			temp.pic = me.defpic;
			}
		me.msgs.Enqueue (temp);
		}
	}
