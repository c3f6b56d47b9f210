/*
 * Unity component holding the list of guide steps. init finds the root object named "Singleton"
 * and stores that object's InductDataManager as the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class InductDataManager : MonoBehaviour
{

    public static InductDataManager Instance = null;
    public static Vector2[] scrollPosition = new Vector2[6];

    public GameObject tObj;
    public List<Data_Induct> inductList = new List<Data_Induct>();

    private List<Data_Induct> _delList = new List<Data_Induct>();
    private string _layerName = string.Empty;

    public string LayerName
    {
        get
        {
            return _layerName;
        }
        set
        {
            _layerName = value;
        }
    }

    public static void init()
    {
        GameObject parent = GameObject.Find("/Singleton");
        // If the object is missing, Instance keeps its previous value; if the object lacks the
        // component, GetComponent stores null.
        if (parent)
        {
            Instance = parent.GetComponent<InductDataManager>();
        }
    }
}
