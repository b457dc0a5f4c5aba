/*
 * Holds the scene's tuning data in inspector-filled lists of mounts, traffic cars and goals, plus
 * turning and gravity-sensor limits. NpcCarManager's FixedUpdate stops moving the gold car while
 * the static pause flag is set. Other scripts reach the data through Instance, which Awake sets
 * and which otherwise falls back to searching the loaded scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The game's settings and data, one in each scene: mounts, traffic, goals and control limits.
/// </summary>
public class Global : MonoBehaviour
{
    public enum MotoType
    {
        Horse,
        Smilodon,
    }

    [Serializable]
    public class Moto
    {
        public string name;
        public MotoType type;
        public GameObject prefab;
        public float minSpeed;
        public float maxSpeed;
        public float acc;
        public float drag;
        public int price;
    }

    [Serializable]
    public class Goal
    {
        public int distance;
        public float time;
    }

    [Serializable]
    public class NpcCar
    {
        /// <summary>
        /// NpcCarManager makes createNum copies of each prefab and tags each copy with this entry's
        /// index in npcCars.
        /// </summary>
        public GameObject prefab;
        public float baseSpeed;
    }

    /// <summary>
    /// Stops the race's update loops while set.
    /// </summary>
    public static bool m_gamePause;

    private static Global _instance;

    public int frameRate = 60;
    public int goalNumToSpecialModel = 2;
    public List<Goal> goal;
    public List<Moto> motos;
    public List<NpcCar> npcCars;
    public float maxMotoTurnAngle = 30f;
    public float maxGravitySensorAngle = 0.5f;
    public string defaultPlayerName = "Player";

    public static Global Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Global)) as Global;
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
}
