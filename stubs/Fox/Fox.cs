// Stand-in for the Fox tracking plugin: only logs.
using UnityEngine;

public static class Fox
{
	public static void SendStartSession() { Debug.Log("Fox: start session"); }

	public static void SendConversion() { Debug.Log("Fox: conversion"); }

	public static void SendCompletedTutorial() { Debug.Log("Fox: completed tutorial"); }
}
