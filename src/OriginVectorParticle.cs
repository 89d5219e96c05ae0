/*
 * Holds one pooled particle that follows a moving origin at a fixed offset and stays active until
 * its age reaches its lifetime.
 */
using System;
using Microsoft.Xna.Framework;

namespace PlatformHack
{
public class OriginVectorParticle
{
  public Vector2 origin;
  public Vector2 offset;
  public float lifeTime;
  public float timeSinceStart;
  public float scale;
  public float rotation;
  public float rotationSpeed;

  public bool Active
  {
    get { return timeSinceStart < lifeTime; }
  }

  public void Initialize(Vector2 origin, Vector2 offset, float lifetime, float scale, float rotationSpeed)
  {
    this.origin = origin;
    this.offset = offset;
    this.lifeTime = lifetime;
    this.timeSinceStart = 0.0f;
    this.scale = scale;
    this.rotationSpeed = rotationSpeed;

    // choose a random rotation for the particle
    rotation = GameParticleSystem.RandomBetween(0.0f, (float)Math.PI * 2.0f);
  }

  /// <summary>
  /// Re-reads the origin each frame so the particle tracks it; once age passes lifetime, Active
  /// turns false.
  /// </summary>
  public void Update(Vector2 origin, float dt)
  {
    this.origin = origin;
    this.timeSinceStart += dt;
  }
}
}
