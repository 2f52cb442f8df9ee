/*
 * Spawns one randomly chosen car prefab at one of two spawn points and parents it there. It
 * toggles the car's first child according to the saved environment choice, then moves the car
 * forward each physics step at a random speed.
 */
using UnityEngine;
public class instantiateCars : MonoBehaviour
{
    public Transform prefabsCar;
    public Transform[] cars;
    int indexforcar;
    public Transform[] carInstantiatePoints;
    int pointIndex;
    public float carSpeed=10;
    void Start()
    {
        carsInstantiate();
    }
    public void carsInstantiate()
    {
        pointIndex = Random.Range(0, 2);
        carSpeed = Random.Range(15f, 25f);
        // The integer overload of Random.Range excludes its maximum, so this picks 0–7 and cars
        // needs at least eight entries; the spawn point above is 0 or 1.
        indexforcar = Random.Range(0, 8);
        prefabsCar = Instantiate(cars[indexforcar], carInstantiatePoints[pointIndex].position, carInstantiatePoints[pointIndex].rotation);
        prefabsCar.transform.parent = carInstantiatePoints[pointIndex].transform;
        int envIndex = PlayerPrefs.GetInt("SelectEnv");
        if (envIndex == 1)
        {
            prefabsCar.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            prefabsCar.transform.GetChild(0).gameObject.SetActive(false);
        }

        indexforcar = indexforcar + 1;
    }
    private void FixedUpdate()
    {
        if (prefabsCar != null)
        {

            prefabsCar.Translate(Vector3.forward * Time.deltaTime * carSpeed);
        }
    }
}
