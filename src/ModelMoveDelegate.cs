/*
 * Declares a callback that takes one Vector2, Box, and returns nothing.
 */
using UnityEngine;

public delegate void ModelMoveDelegate(Vector2 Box);
