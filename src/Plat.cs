/*
 * A platform of a song; only its transform is read.
 */
using UnityEngine;

public class Plat : MonoBehaviour {
}
