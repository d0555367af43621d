using UnityEngine;

/// <summary>
/// Sits on every car prefab. Each part list holds the car's part objects; the chosen part is shown
/// and the others are hidden.
/// </summary>
public class Car : MonoBehaviour
{
    public bool Driveble = true;
    public GameObject[] Spoilers;
    public GameObject[] Wheels;
    public GameObject[] Mufflers;

    public void ChangeSpoilers(int n)
    {
        ShowPart(Spoilers, n);
    }

    public void ChooseWheels(int n)
    {
        ShowPart(Wheels, n);
    }

    public void ChangeMufflers(int n)
    {
        ShowPart(Mufflers, n);
    }

    void ShowPart(GameObject[] parts, int n)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].SetActive(i == n);
        }
    }
}
