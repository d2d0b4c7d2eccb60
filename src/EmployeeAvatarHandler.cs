/*
 * Animates one worker's avatar that sits at its chair, gets up after a patience period to claim a
 * free spot in a shared group, talks there, and walks back to its desk. doapexstuff decides each
 * step from the Animator's Sitting, standing and Talking flags, reserves a spot through findSpot
 * and issues MoveTo on the Apex unit. Handle receives the navigation result and either marks
 * arrival or reseats the avatar. Each move subscribes this handler to the message bus, and each
 * handled message for this avatar unsubscribes it. OnEnable captures the chair pose on its first
 * run and later restores the animator state that savevals recorded.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using Apex;
using Apex.Messages;
using Apex.Services;
using Apex.Steering;

public class EmployeeAvatarHandler : MonoBehaviour, IHandleMessage<UnitNavigationEventMessage>
{
	public GameObject[] Avatars;
	public TextMeshProUGUI nametag;
	public int pos;
	public Vector3 def;
	public Sprite[] statpics;
	public int location, chair;
	public Slider trainingslider;
	public GameObject trainobj;
	public TextMeshProUGUI traintext;
	public GameObject playb;
	public Vector3 deskpos;
	public Vector3 chairpos;
	public Quaternion chairrotation;
	public bool caniwalk;
	public Animator anim;
	public bool
		talking,
		sitting;
	public float speed;
	public bool standing;
	public point mycurrentpoint;
	public GroupPoint GP;
	public _main globs;
	public Vector3 chairposglobal;
	GameObject canv;
	public bool atdesk;
	public float lasttimeout;
	public float lasttimeatdesk;
	public float lastactiontime;
	public bool arrivedatdestination;
	public float patience;
	/// <summary>
	/// Which leg the current move is: 1 is walking to a group spot, 2 is walking back to the desk,
	/// and 0 is seated. Handle branches on it when the destination is reached.
	/// </summary>
	public int intention;
	public int nextactiontime;
	public int apexcount;
	/// <summary>
	/// Call counter used by doapexstuff so that only one call in four does any work.
	/// </summary>
	public int threshold;
	public bool inroute;
	public IMovable unit;
	public SteerableUnitComponent steering;
	/// <summary>
	/// Scales patience. With OnEnable's values of 2.85 and patience 10, a seated avatar waits 28.5
	/// seconds before standing.
	/// </summary>
	public float patiencemultiplier;
	public void doapexstuff()
    {
		try
		{
			// If reading the current location throws, the avatar does nothing this call, the same
			// as when the player is at another location.
			if(locationnavigator.me.currentlocation != location) { return; }
		}
		catch { return; }
		if (!caniwalk || anim == null)
		{
			return;
		}	

		// threshold goes 0, 1, 2, 3 on skipped calls and back to 0 on the fourth call, which
		// carries on.
		if(threshold < 3)
        {
			threshold++;
			return;
        }
		else
        {
			threshold = 0;
        }
		if (inroute == false)
        {
			
		

			// Standing up takes two steps: Sitting is cleared now and delaystand sets standing 0.5
			// seconds later, so walking starts on a later call once standing is true.
			if (anim.GetBool("Sitting") && Time.time - lastactiontime > patience * patiencemultiplier)
			{
				mycurrentpoint = findSpot();
				// With every spot taken, resetting lastactiontime keeps the avatar seated for
				// another full patience period before it tries again.
				if (mycurrentpoint == null)
				{
					lastactiontime = Time.time;
					return;
				}
                anim.SetBool("Sitting", false);
                Invoke("delaystand", 0.5f);
            }
			
			if(anim.GetBool("standing"))
            {
				// inroute is already false in this branch, so arrived being false means the spot
				// is reserved but not reached yet.
				if (mycurrentpoint.arrived == false && !inroute)
				{
					GameServices.messageBus.Subscribe(this);
					unit.MoveTo(mycurrentpoint.pos);
					anim.SetFloat("Speed", 1f);
					intention = 1;
					inroute = true;
				}
				else
                {
					if (mycurrentpoint.arrived && GP.talk())
					{
						anim.SetBool("Talking", true);
						transform.eulerAngles = mycurrentpoint.rotation;
					}
					else
					{
						anim.SetBool("Talking", false);
					}

					// lastactiontime was set on arrival, so with the multiplier at 2.85 the avatar
					// heads back after 30 × 2.85 × 0.75 = 64.125 seconds at the spot.
					if (Time.time - lastactiontime > 30f * patiencemultiplier * .75f)
					{
						// The spot is released before leaving so findSpot can hand it to another
						// avatar.
						mycurrentpoint.arrived = false;
						mycurrentpoint.occupied = false;
						anim.SetBool("Talking", false);
						GameServices.messageBus.Subscribe(this);
						unit.MoveTo(deskpos);
						anim.SetFloat("Speed", 1f);
						intention = 2;
						inroute = true;
					}


				}
            }
		}
	}
	public void delaystand()
    {
		anim.SetBool("standing", true);
    }
	public void delayendstand()
    {
		anim.SetBool("standing", false);
    }
	/// <summary>
	/// Takes the first unoccupied point of the GroupPoint two levels under the root and marks it
	/// occupied and reserved for this avatar. Returns null when all points are occupied.
	/// </summary>
	public point findSpot()
	{
		GroupPoint gp = transform.root.GetChild(0).GetChild(0).gameObject.GetComponent<GroupPoint>();
		for(int i = 0; i < gp.points.Length; i++)
        {
			if(!(gp.points[i].occupied))
            {
				gp.points[i].occupied = true;
				gp.points[i].reservedfor = gameObject;
				return gp.points[i];
            }
        }
		return null;
    }
	public void resetseat()
	{
		// Puts the avatar back at its captured chair pose in seated idle and clears the trip
		// state. Setting lastactiontime restarts the patience timer.
		gameObject.transform.rotation = chairrotation;
		gameObject.transform.localPosition = chairpos;
		anim.SetBool("Sitting", true);
		anim.SetBool("Talking", false);
		anim.SetBool("standing", false);
		anim.SetFloat("Speed", 0f);
		inroute = false;
		lastactiontime = Time.time;
		atdesk = true;
		intention = 0;
	}
	public void Handle(UnitNavigationEventMessage message)
	{
		// Messages about other units are ignored here, before the unsubscribe below is reached.
		if (message.entity != this.gameObject)
		{
			return;
		}

		// The event code can indicate successful or unsuccessful movement.
		switch (message.eventCode)
		{
			case UnitNavigationEventMessage.Event.DestinationReached:
				anim.SetFloat("Speed", 0f);
				// Any intention other than 1 counts as the desk trip: the avatar is snapped to
				// deskpos and sat down, and 1.3 seconds later resetseat moves it into the chair
				// and clears inroute.
				if(intention == 1)
                {
					lastactiontime = Time.time;
					mycurrentpoint.arrived = true;
					inroute = false;
				}
				else
                {
					gameObject.transform.rotation = chairrotation;
					gameObject.transform.position = deskpos;
					anim.SetBool("Talking", false);
					anim.SetBool("Sitting", true);
					Invoke("delayendstand", 0.5f);
					Invoke("resetseat", 1.3f);
					lastactiontime = Time.time;
                }
				break;

			case UnitNavigationEventMessage.Event.StoppedNoRouteExists:
			case UnitNavigationEventMessage.Event.StoppedDestinationBlocked:
			case UnitNavigationEventMessage.Event.StoppedRequestDecayed:
			case UnitNavigationEventMessage.Event.Stuck:
			case UnitNavigationEventMessage.Event.StoppedUnitOutsideGrid:
				anim.SetFloat("Speed", 0f);
				print(message);
				print("STUCK HELP " + gameObject.name);

				// On any failed move, free the spot unless another avatar has claimed it since, and
				// teleport back to the chair rather than retry.
				if (mycurrentpoint.reservedfor == gameObject)
				{
					mycurrentpoint.arrived = false;
					mycurrentpoint.occupied = false;
				}
				resetseat();

				break;
		}
        // Runs for every message about this avatar, including event codes with no case above, so
        // the next move has to subscribe again.
        GameServices.messageBus.Unsubscribe(this);
	}
	void aFixedUpdate2()
    {
		if(locationnavigator.me.currentlocation != location) { return; }
		if (anim != null)
		{
			// Keeps child 0 at a fixed 35/45 degree tilt, raised to 2.5 units while standing and
			// 1.5 units while seated.
			transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(35, 45, 0));
			if (!(anim.GetBool("Sitting")))
            {
				transform.GetChild(0).localPosition = new Vector3(0, 2.5f, 0);
            }
			else
            {
				transform.GetChild(0).localPosition = new Vector3(0, 1.5f, 0);
			}
		}
    }
	public void reset(string name, int av)
	{
		myav = av;
		GP = transform.root.GetChild(0).GetChild(0).gameObject.GetComponent<GroupPoint>();
		// Random.Range with ints excludes the upper bound, so patience is 95 to 154. For example,
		// at Time.time 50 with a factor of 3 and patience 100, nextactiontime is 350.
		patience = Random.Range(95, 155);
		nextactiontime = Mathf.FloorToInt(Time.time + Random.Range(2, 10) * patience);
		nametag.text = name;
		playb.SetActive(true);
		// All models and their animators are switched off first. If av is negative they stay off
		// and anim keeps its previous value.
		for (int i = 0; i < Avatars.Length; i++)
		{
			Avatars[i].SetActive(false);
			Avatars[i].GetComponent<Animator>().enabled = false;
		}
		if (av >= 0)
		{
			Avatars[av].SetActive(true);
			Avatars[av].GetComponent<Animator>().enabled = true;
			anim = Avatars[av].GetComponent<Animator>();
			resetseat();
		}
	}
	int myav;
	public void fix()
	{
		// Does nothing before the first OnEnable. The stored model index is clamped to 0..6, so -1
		// becomes 0 and 9 becomes 6.
		if(oneanddone)
        {
			reset(nametag.text, Mathf.Max(0, Mathf.Min(6, myav)));
			if(anim != null)
            {
				anim.SetBool("Sitting", true);
				anim.SetBool("standing", false);
				anim.SetBool("Talking", false);
				resetseat();
			}
        }
	}
	/// <summary>
	/// Frees the spot this avatar still holds so other avatars can use it, then hides name, button
	/// and models.
	/// </summary>
	public void disable()
	{
		if(mycurrentpoint != null && mycurrentpoint.reservedfor == gameObject)
        {
			mycurrentpoint.occupied = false;
			mycurrentpoint.arrived = false;
		}
		arrivedatdestination = false;
		inroute = false;
		nametag.text = string.Empty;
		playb.SetActive(false);
		for (int i = 0; i < Avatars.Length; i++)
		{
			Avatars[i].SetActive(false);
		}
		// Switched off, so that its building shown again does not mark it (OnEnable) for fix().
		enabled = false;
	}
	public bool oneanddone = false;
	void OnEnable()
	{
		globs = _main.vars();
		// On the first enable, records the chair's local and world position and its rotation, and
		// sets the Apex speed limits. resetseat and the desk trip later use these values.
		if (!oneanddone)
		{
			patiencemultiplier = 2.85f;
			if (ab == null)
			{
				ab = new bool[3];
			}
			patience = 10f;
			arrivedatdestination = true;
			def = new Vector3(0, 0.35f, 0);
			sitting = true;
			atdesk = true;
			caniwalk = true;
			canv = transform.parent.GetChild(0).gameObject;
			steering = GetComponent<SteerableUnitComponent>();
			ab[0] = true;
			ab[1] = false;
			ab[2] = false;
			GetComponent<Apex.Steering.SpeedComponent>().maximumSpeed = 1f;
			GetComponent<Apex.Steering.SpeedComponent>().maximumAngularSpeed = 15f;
			GetComponent<Apex.Steering.SpeedComponent>().maxAcceleration = 4f;
			GetComponent<Apex.Steering.SpeedComponent>().maxDeceleration = 8f;
			chairposglobal = gameObject.transform.position;
			GetComponent<Apex.Steering.SpeedComponent>().maxAngularAcceleration = 40f;
			unit = this.As<IMovable>();
			chairpos = gameObject.transform.localPosition;
			// The desk point sits 0.8 units along negative x from the chair, so a chair at (5, 0,
			// 3) gives (4.2, 0, 3).
			deskpos = new Vector3(chairposglobal.x - 0.8f, chairposglobal.y, chairposglobal.z);
			chairrotation = gameObject.transform.rotation;
			if (playb == null)
			{
				playb = gameObject.transform.parent.Find("PREF_office_supplies_02").GetChild(0).gameObject;
			}

			canv.transform.rotation = Quaternion.Euler(new Vector3(35, 45, 0));
		}
		else if (anim != null && oneanddone)
		{
			// Later enables resume an unfinished trip at its last waypoint. If that lookup throws,
			// the avatar is reseated through fix instead.
			if(inroute)
            {
				try
				{
					unit.MoveTo(unit.currentWaypoints[unit.currentWaypoints.count - 1]);
				}
				catch
                {
					Debug.Log("Attempted to load waypoint list back into unit - no waypoints found - fix called");
					anim.SetBool("Sitting", true);
					anim.SetBool("standing", false);
					anim.SetBool("Talking", false);
					fix();
					return;
				}
            }
			// Restores the snapshot from savevals. ab holds Sitting, Talking and standing in that
			// order, and stin's hash replays the saved state on layer 0.
			anim.SetFloat("Speed", speed);
			anim.SetBool("Sitting", ab[0]);
			anim.SetBool("standing", ab[2]);
			anim.SetBool("Talking", ab[1]);
			anim.Play(stin.shortNameHash, 0);
		}
		oneanddone = true;
	}
	void OnDisable()
	{
	}
	public void hidebubs()
    {
		locationactivated();
    }
	public void savevals()
    {
		// Runs only after the first OnEnable has created ab and a model has set anim.
		if(oneanddone && gameObject.activeSelf && anim != null)
        {
			speed = anim.GetFloat("Speed");
			ab[0] = anim.GetBool("Sitting");
			ab[1] = anim.GetBool("Talking");
			ab[2] = anim.GetBool("standing");
			stin = anim.GetCurrentAnimatorStateInfo(0);
		}
    }
	public AnimatorStateInfo stin;
	public bool[] ab;
	public void CreateBubble(int type)
    {
		if (locationnavigator.me.currentlocation != location) { return; }
		// The bubble is parented to the name tag's grandparent, 0.35 units above it, and is
		// created only while the player is at this avatar's location.
		Ash.BubblePoolManager.instance.CreateBubble(type, nametag.transform.parent.parent, new Vector3(0, 0.35f, 0));
	}
	public void locationactivated()
    {
		// Runs only after a purchase. Any exception from fix is logged and swallowed so the caller
		// continues.
		if(locationnavigator.justboughtsomething)
        {
			try
			{
				this.fix();
			}
			catch (System.Exception e)
			{
				Debug.Log("Caught an index error");
				Debug.LogException(e);
			}
		}
    }
	public void fixall()
    {
		// Relies on globs, which OnEnable sets, so this component must have been enabled at least
		// once.
		for(int i = 0; i < globs.EmployeeData.Count; i++)
        {
			globs.EmployeeData[i].av.fix();
        }
    }
}
