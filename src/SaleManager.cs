/*
 * Holds an empty gameSales method that does nothing when called.
 */
using UnityEngine;

public class SaleManager : MonoBehaviour
{
	public void gameSales()
	{
	}
}
