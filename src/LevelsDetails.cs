/*
 * Per-level data that GameplayController reads: root object, vehicle and spawn, objective lines,
 * camera style, and objects to toggle.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelsDetails{
    public GameObject LevelObj;
    public Transform VehiclePosition;
    public string[] ObjectiveText;
    public GameObject levelVehicle;
    public bool isTopView;

    public GameObject[] objectsToActivate;
    public GameObject[] objectsToDeactivate;
}
