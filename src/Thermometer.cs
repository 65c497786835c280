using UnityEngine;

/// <summary>
/// Only a public int field. Nothing here reads or updates the room temperature.
/// </summary>
public class Thermometer : MonoBehaviour
{
    public int temperature;
    // Start is called before the first frame update
    void Start()
    {
      
    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
