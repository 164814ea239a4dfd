/*
 * An empty MonoBehaviour with no fields or methods, adding no behaviour.
 */
using Eagle;
using UnityEngine;
using Solleren.Eagle.Network;

public class RandomPuttingTest : MonoBehaviour
{
}
