/*
 * Component with one Inspector flag, hildaLandOnArrive, true by default.
 */
using UnityEngine;

public class HildaStayPoint : MonoBehaviour
{
    public bool hildaLandOnArrive = true;
}
