/*
 * Activates this panel and shows only the box whose index equals boxNumber, hiding the rest; an
 * index outside the array hides every box.
 */
using RayTrace.GUI;
using UnityEngine;

public class BoxUnlocked : MonoBehaviour
{
    public GameObject[] Boxes;

    public void Show(StaticLevelData.SearchData data, int boxNumber)
    {
        gameObject.SetActive(true);
        for (var i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].SetActive(i == boxNumber);
        }
    }
}
