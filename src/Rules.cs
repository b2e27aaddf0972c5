/*
 * Marks a rules tab with the game type it belongs to, chosen in the Inspector.
 */
using Static;
using System.Collections.Generic;
using UnityEngine;

public class Rules : MonoBehaviour
{
    [SerializeField]
    public  GameType rulesTabType;

}
