/*
 * Pairs a particle system with the number of particles to emit when a power-up is bought.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShopParticles
{
	public ParticleSystem particleSystem;
	public int emission;
}
