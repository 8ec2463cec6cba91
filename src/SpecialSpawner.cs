/*
 * A PipeSpawner subtype with no added behavior, usable as its own component type.
 */
using UnityEngine;

public class SpecialSpawner : PipeSpawner {}
