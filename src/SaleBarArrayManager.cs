/*
 * Holds an array of LayoutElement bars; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SaleBarArrayManager : MonoBehaviour
{

    public LayoutElement[] bars;

    void Start()
    {

    }

    void Update()
    {
    }
}
