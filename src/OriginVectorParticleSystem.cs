/*
 * Runs a fixed pool of particles that follow a moving origin, with subclasses supplying ranges and
 * a texture name through InitializeConstants. The constructor calls Initialize, which needs those
 * constants before sizing the pool, then loads the texture. AddParticles takes particles from the
 * free queue, Update ages active ones and returns expired ones to the queue, and Draw fades and
 * grows each active particle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace PlatformHack
{
public abstract class OriginVectorParticleSystem
{
  public Color col;
  private Level lev;
  private Texture2D texture;
  /// <summary>
  /// Center of the texture, used as the draw pivot; unrelated to the particles' own origin.
  /// </summary>
  private Vector2 origin;

  private int howManyEffects;
  private OriginVectorParticle[] particles;
  private Queue<OriginVectorParticle> freeParticles;

  protected int minNumParticles;
  protected int maxNumParticles;
  protected string textureFilename;
  protected float minInitialSpeed;
  protected float maxInitialSpeed;
  protected float minAcceleration;
  protected float maxAcceleration;
  protected float minRotationSpeed;
  protected float maxRotationSpeed;
  protected float minLifetime;
  protected float maxLifetime;
  protected float minScale;
  protected float maxScale;

  protected abstract void InitializeConstants();

  public int FreeParticleCount
  {
    get { return freeParticles.Count; }
  }

  internal OriginVectorParticleSystem(Level lev, int howManyEffects)
  {
      this.lev = lev;
      this.howManyEffects = howManyEffects;
      Initialize();
  }

  public void Initialize()
  {
      InitializeConstants();
      // Pool size is howManyEffects × maxNumParticles, e.g. 3 × 10 = 30; fresh particles have zero
      // lifetime, so they start inactive.
      particles = new OriginVectorParticle[howManyEffects * maxNumParticles];
      freeParticles = new Queue<OriginVectorParticle>(howManyEffects * maxNumParticles);

      for (int i = 0; i < particles.Length; i++)
      {
          particles[i] = new OriginVectorParticle();
          freeParticles.Enqueue(particles[i]);
      }
      LoadContent();
  }

  protected void LoadContent()
  {
      // Fails fast when the subclass left the texture name empty.
      if(string.IsNullOrEmpty(textureFilename))
      {
        string message = "textureFilename wasn't set properly, so the " +
                "particle system doesn't know what texture to load. Make " +
                "sure your particle system's InitializeConstants function " +
                "properly sets textureFilename.";
        throw new InvalidOperationException(message);
      }
      texture = lev.Content.Load<Texture2D>("Particles/" + textureFilename);
      origin.X = texture.Width / 2;
      origin.Y = texture.Height / 2;
  }

  public float RandomBetween(float min, float max)
  {
    // Scales the level's shared random value into [min, max), e.g. 1 + 0.5 × (3 − 1) = 2.
    return min + (float)lev.r.NextDouble() * (max - min);
  }

  public void AddParticles(Vector2 origin, Vector2 offset)
  {
      Random r = new System.Random();
      int numToAdd = r.Next(minNumParticles, maxNumParticles);
      numToAdd = 1;

    // Stops early when the pool is empty, so extra requests are dropped.
    for (int i = 0; i < numToAdd && freeParticles.Count > 0; ++i)
    {
      OriginVectorParticle p = freeParticles.Dequeue();
      InitializeParticle(p, origin, offset);
    }
  }

    protected virtual void InitializeParticle(OriginVectorParticle p,
      Vector2 origin, Vector2 offset)
    {
    	p.timeSinceStart = 0f;
        float lifetime = RandomBetween(minLifetime, maxLifetime);
        float scale = RandomBetween(minScale, maxScale);
        float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);
        p.Initialize(origin, offset, lifetime, scale, rotationSpeed);
    }

  public void Update(GameTime gameTime, Vector2 origin)
  {
    float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

    foreach (OriginVectorParticle p in particles)
    {
      if (p.Active)
      {
          p.Update(origin, dt);
          // Only a particle that just expired is queued, so none is queued twice.
          if (!p.Active)
          {
              freeParticles.Enqueue(p);
          }
      }
    }
  }

  public virtual void Draw(SpriteBatch spriteBatch, GameTime gameTime)
  {
      foreach (OriginVectorParticle p in particles)
      {
          if (!p.Active)
              continue;

          float normalizedLifetime = p.timeSinceStart / p.lifeTime;

          // Alpha follows 4t(1 − t), rising from 0 to 1 at mid-life and back to 0, e.g. t = 0.25
          // gives 0.75; the tint is multiplied by it too.
          float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
          Color color = new Color((col.R / 255f) * alpha, (col.G / 255f) * alpha, (col.B / 255f) * alpha, alpha);

          // Size grows from 75% to 100% of the particle's scale over its life.
          float scale = p.scale * (.75f + .25f * normalizedLifetime);

          spriteBatch.Draw(texture, p.origin + p.offset, null, color, p.rotation, origin, scale, SpriteEffects.None, 0.0f);
      }
  }
}
}
