/*
 * Lazily created singleton holding game state shared across scripts and scenes. It is a plain
 * class, not a component, and the private constructor makes Instance the only way to reach it;
 * values stay in the static instance until reassigned.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance;
    /// <summary>
    /// Written by each drag script on press and read on release to snap the object back.
    /// </summary>
    public Vector3 is_old_position;
    public bool b_is_tf;
    public float f_is_scaling;
    public bool oil_bool;
    public int nail_int, wood_int, chk_int, rail_int, btn_int, bal_int;
    public bool fire_bool, stick_bool;
    public int hand_int, pil_int, car_int;
    public bool beem_bol;
    public int den;
    public int counter;
    public bool bstart;
    public bool complete;

    private GameManager()
    {

    }

    public static GameManager Instance
    {

        get
        {
            // Created on first access only, so every caller shares one object.
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
