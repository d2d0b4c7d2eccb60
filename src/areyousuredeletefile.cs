/*
 * Confirmation dialog for deleting a save. The static fileindexnumber holds the target, with -1
 * meaning none. Confirm deletes only a non-negative index, then reloads the list.
 */
using UnityEngine;

public class areyousuredeletefile : MonoBehaviour {
	public static int fileindexnumber = -1;
	
	public void cancel()
	{
		fileindexnumber = -1;
		this.gameObject.SetActive(false);
	}
	public void confirm()
	{
		if(fileindexnumber >=0)
		{
			SavedGamesManager.removefile(fileindexnumber);
		}
		loadgamemanager.me.reload();
		this.gameObject.SetActive(false);
	}
}
