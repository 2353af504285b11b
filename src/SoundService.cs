/*
 * Plays the game's music and effects through an XACT audio engine, wave bank and sound bank loaded
 * from files in LoadContent, which must run before Update or any playback method because they all
 * use those objects. Update pumps the engine each frame and reapplies category volumes from the
 * player multipliers when the game state changes. Effect methods fire named cues; the theme and
 * the shield sound keep their Cue objects so they can be checked and stopped.
 */
namespace AlienSuperMegaBlaster
{
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Audio;
  using Microsoft.Xna.Framework.Content;

  public class SoundService : ASMBGameComponent
  {
    private AudioEngine audioEngine;
    private WaveBank waveBank;
    private SoundBank soundBank;
    private Cue cue;
    private AudioCategory musicCategory;
    private AudioCategory defaultCategory;
    private AudioCategory playerDeathCategory;
    private Cue activateShield;
    private AudioCategory menuCategory;

    public bool IsThemePlaying { get { return cue.IsPlaying; } }

    /// <summary>
    /// Starts as ThankYou so the first Update in any other state applies volumes at once; starting
    /// in ThankYou itself defers them to the next state change.
    /// </summary>
    private GameStates lastUpdatedVolumeGameState = GameStates.ThankYou;
    private float playerSetMusicVolumeMultiplier = 1;
    private float playerSetEffectVolume = 1;

    public SoundService(Game game) : base(game)
    {
      AlwaysEnabled = true;
    }

    public float EffectVolume { get; set; }

    protected override void LoadContent()
    {
      audioEngine = new AudioEngine("Audio [WinXbox]\\Audio.xgs");
      waveBank = new WaveBank(audioEngine, "Audio [WinXbox]\\WaveBank.xwb");
      soundBank = new SoundBank(audioEngine, "Audio [WinXbox]\\SoundBank.xsb");
      cue = soundBank.GetCue("Main_Theme");
      musicCategory = audioEngine.GetCategory("Music");
      defaultCategory = audioEngine.GetCategory("Default");
      playerDeathCategory = audioEngine.GetCategory("PlayerDeath");
      menuCategory = audioEngine.GetCategory("Menu");

      base.LoadContent();
    }

    public float MusicVolumeMultiplier
    {
      get
      {
        return playerSetMusicVolumeMultiplier;
      }
      set
      {
        playerSetMusicVolumeMultiplier = value;
      }
    }

    public float EffectVolumeMuliplier
    {
      get
      {
        return playerSetEffectVolume;
      }
      set
      {
        playerSetEffectVolume = value;
      }
    }

    public override void Update(GameTime gameTime)
    {
      audioEngine.Update();
      // Options is rechecked every frame so multiplier changes made there are heard immediately;
      // other states apply volumes once on entry.
      if (GameStateService.CurrentState != lastUpdatedVolumeGameState || GameStateService.CurrentState == GameStates.Options)
      {
        lastUpdatedVolumeGameState = GameStateService.CurrentState;
        if (lastUpdatedVolumeGameState == GameStates.Playing)
        {
          // Music is halved here: a multiplier of 0.8 gives 0.4. The PlayerDeath and Menu
          // categories keep whatever volume they last had.
          defaultCategory.SetVolume(1f * playerSetEffectVolume);
          musicCategory.SetVolume(0.5f * playerSetMusicVolumeMultiplier);
        }
        else if (lastUpdatedVolumeGameState == GameStates.GameOver)
        {
          // Game over softens effects to three quarters, with music still halved.
          defaultCategory.SetVolume(0.75f * playerSetEffectVolume);
          musicCategory.SetVolume(0.5f * playerSetMusicVolumeMultiplier);
        }
        else
        {
          defaultCategory.SetVolume(1f * playerSetEffectVolume);
          playerDeathCategory.SetVolume(1f * playerSetEffectVolume);
          menuCategory.SetVolume(1f * playerSetEffectVolume);
          musicCategory.SetVolume(1f * playerSetMusicVolumeMultiplier);
        }
      }
      base.Update(gameTime);
    }

    public void StartMusic()
    {
      if (!cue.IsPlaying)
        cue.Play();
    }

    public void EndMusic()
    {
      if (cue.IsPlaying)
        cue.Stop(AudioStopOptions.Immediate);
    }

    public void PlayKeyPress()
    {
      soundBank.PlayCue("Key_Press");
    }

    public void PlayerLazer()
    {
      soundBank.PlayCue("Laser");
    }

    public void ActivateShield()
    {
      // A fresh cue is taken on each call and held so DeActivateShield can stop and release it.
      activateShield = soundBank.GetCue("Activate_Shield");
      activateShield.Play();
    }

    public void DeActivateShield()
    {
      // The cue is stopped if still playing and disposed either way.
      if (activateShield != null)
      {
        if (activateShield.IsPlaying)
          activateShield.Stop(AudioStopOptions.Immediate);
        activateShield.Dispose();
        activateShield = null;
      }
    }

    public void AddShield()
    {
      soundBank.PlayCue("Add_Shield");
    }

    /// <summary>
    /// Large1 and Large2 share Large_Death, Small2 has its own cue, and every other type, spacers
    /// included, falls to Small_Death_1.
    /// </summary>
    public void AlienDeath(AlienType alienType)
    {
      switch (alienType)
      {
        case AlienType.Large1:
          soundBank.PlayCue("Large_Death");
          break;
        case AlienType.Large2:
          soundBank.PlayCue("Large_Death");
          break;
        case AlienType.Small2:
          soundBank.PlayCue("Small_Death_2");
          break;
        default:
          soundBank.PlayCue("Small_Death_1");
          break;
      }
    }

    public void PlayerDeath()
    {
      soundBank.PlayCue("Player_Death");
    }
  }
}
