#region Using Statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

#endregion

/// <summary>
/// A simple FPS counter (frames per second). This is a DrawableGameComponent
/// which means it can be added to your game's Component list, and the game will handle updating and drawing it.
/// </summary>
public class FrameRateCounter : DrawableGameComponent
{
  ContentManager content;
  SpriteBatch spriteBatch;
  SpriteFont spriteFont;

  int frameRate = 0;
  int frameCounter = 0;
  TimeSpan elapsedTime = TimeSpan.Zero;

  public FrameRateCounter(Game game)
    : base(game)
  {
    content = new ContentManager(game.Services);
  }

  protected override void LoadContent()
  {
    spriteBatch = new SpriteBatch(GraphicsDevice);
    spriteFont = content.Load<SpriteFont>("Content/Fonts/Hud");
  }

  protected override void UnloadContent()
  {
    content.Unload();
  }

  public override void Update(GameTime gameTime)
  {
    elapsedTime += gameTime.ElapsedGameTime;

    if (elapsedTime > TimeSpan.FromSeconds(1))
    {
      elapsedTime -= TimeSpan.FromSeconds(1);
      frameRate = frameCounter;
      frameCounter = 0;
    }
  }

  public override void Draw(GameTime gameTime)
  {
    frameCounter++;

    string fps = string.Format("fps: {0}", frameRate);

    spriteBatch.Begin();

    spriteBatch.DrawString(spriteFont, fps, new Vector2(33, 33), Color.Black);
    spriteBatch.DrawString(spriteFont, fps, new Vector2(32, 32), Color.White);

    spriteBatch.End();
  }
}
