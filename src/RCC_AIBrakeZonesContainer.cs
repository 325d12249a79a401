/*
 * Draws each listed brake zone in the editor as a translucent red box sized from its BoxCollider.
 * It uses the zone's own transform matrix, so the box follows the zone's position, rotation and
 * scale. Every entry needs a BoxCollider.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI Brake Zones Container.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/RCC AI Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    public List<Transform> brakeZones = new List<Transform>();
    private void OnDrawGizmos() {

        for (int i = 0; i < brakeZones.Count; i++) {

            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1f, 0f, 0f, .25f);
            Vector3 boxSize = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, boxSize);

        }

    }

}
