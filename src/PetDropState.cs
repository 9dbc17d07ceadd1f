/*
 * Serializable enum of three states, no, can and cannot, valued 0 to 2.
 */
using System;
using UnityEngine;

[Serializable()]
public enum PetDropState
{
	no, can, cannot
}
