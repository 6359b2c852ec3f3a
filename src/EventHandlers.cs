/*
 * Delegate types for the game's events; IntEventHandler passes the sender and a new integer value.
 */
using UnityEngine;

public delegate void GenericEventHandler();

public delegate void IntEventHandler(object sender, int value);

public delegate void SenderEventHandler(GameObject sender);
