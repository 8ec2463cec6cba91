/*
 * A Pooler subclass with no behaviour of its own.
 */
using UnityEngine;

public class TestPooler : Pooler 
{
}
