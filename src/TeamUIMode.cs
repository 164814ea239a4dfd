/*
 * Declares four team UI modes, numbered 0 through 3 in listed order.
 */
using UnityEngine;

public enum TeamUIMode
{
	INFO,
	OTHER,
	NEW,
	REQUEST,
}
