/*
 * A Pooler subclass that adds nothing to the base pooling.
 */
using UnityEngine;

public class NinjaKarmaPooler : Pooler {
}
