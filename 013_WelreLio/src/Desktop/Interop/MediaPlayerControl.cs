/*
 * Wraps a WPF MediaElement as a player driven by explicit calls, kept muted unless playing. After
 * each seek while paused, it briefly plays and then pauses again so the new frame shows. Open
 * clears the previous state and assigns a new source; the element's MediaOpened handler then
 * computes AspectRatio, sets IsLoaded and raises MediaReady. Every seek reads isPlaying to decide
 * whether to run that preview cycle. isPreviewing and previewPosition are shared between
 * SkipSeconds and the delayed callback it schedules.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WelreLio.Desktop.Interop;

internal sealed class MediaPlayerControl : ContentControl, IMediaPlayer
{
    /// <summary>
    /// One second is both the step for the initial preview in OnMediaOpened and the margin kept
    /// before the end when skipping forward.
    /// </summary>
    private const double SECONDS_STEP_OFFSET = 1.0;

    private readonly MediaElement mediaElement;
    /// <summary>
    /// Target position the pending preview timeout restores; paused seeks that arrive during a
    /// preview only update this value.
    /// </summary>
    private TimeSpan previewPosition;
    /// <summary>
    /// Set while a preview timeout is pending, so a burst of paused seeks schedules a single
    /// timeout instead of one each.
    /// </summary>
    private bool isPreviewing;
    public Action ClearedCallback { get; set; }
    public bool isPlaying { get; private set; }

    public bool HasVideo
        => AspectRatio == 0;

    public HashSet<string> Extensions
        => SupportedExtensions;
        
    public MediaPlayerControl()
    {
        mediaElement = new MediaElement();
        Content = mediaElement;
        // Only ResumePlayback unmutes, so the short plays used for previews stay silent.
        mediaElement.IsMuted = true;
        // Manual loading lets the Play, Pause and Stop calls drive the element instead of playback
        // starting as soon as Source is set.
        mediaElement.LoadedBehavior = MediaState.Manual;
        mediaElement.MediaEnded += OnMediaEnded;
        mediaElement.MediaOpened += OnMediaOpened;
        mediaElement.MouseLeftButtonUp += OnMouseLeftButtonUp;
        // Gives a new control the same state as after any Clear: stopped, no source, AspectRatio 0
        // and IsLoaded false.
        Clear();
    }

    /// <summary>
    /// XORs each character with (k + 7·i) mod 255, where k is the sum of the first four key
    /// characters; e.g. with k = 10 the character at index 2 is XORed with 24. Applying it twice
    /// gives the input back.
    /// </summary>
    private static string Decode(string s, string key)
    {
        char k = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = s.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((k + (i * 7)) % 255));
        }

        return new string(chars);
    }

    public TimeSpan Position
        => mediaElement.Position;

    public TimeSpan Remaining
        => Duration - Position;

    public TimeSpan Duration
    {
        get
        {
            // NaturalDuration carries no TimeSpan until media is opened or for sources without a
            // fixed length, so Duration and Remaining fall back to zero.
            if (mediaElement.NaturalDuration.HasTimeSpan)
                return mediaElement.NaturalDuration.TimeSpan;
            return TimeSpan.Zero;
        }
    }

    public double AspectRatio { get; private set; }
    public bool IsLoaded { get; private set; }
    public EventHandler MediaReady { get; set; }

    private void OnMediaOpened(object sender, RoutedEventArgs args)
    {
        // Unless the setting turns it off, steps one second forward through the preview cycle, and
        // the callback rewinds to zero once it pauses 150 ms later.
        if (!HasVideo && !((PlayerSettings)AppHost.Settings).SkipPreviewFrame)
        {
            SkipSeconds(SECONDS_STEP_OFFSET, 150,
                () => { mediaElement.Position = TimeSpan.Zero; });
        }

        // Width over height, e.g. 1920×1080 gives about 1.78; a zero height yields 0 instead of
        // dividing by zero.
        AspectRatio = mediaElement.NaturalVideoHeight == 0
            ? 0
            : (double)mediaElement.NaturalVideoWidth / mediaElement.NaturalVideoHeight;
        
        IsLoaded = true;
        // Raised only after AspectRatio and IsLoaded are set, so handlers read the final values.
        MediaReady?.Invoke(this, EventArgs.Empty);
    }

    private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        TogglePlayback();
    }

    private void OnMediaEnded(object sender, RoutedEventArgs e)
    {
        StopPlayback();
    }


    public void Open(string url)
    {
        Clear();
        // The matched prefix is six characters long, so Substring(6) drops exactly it before the
        // replacement prefix is prepended.
        if (url.ToLowerInvariant().StartsWith(Decode("ÐË²½§á", "%ð\u008E\u0014\\")))
        {
            url = Decode("ÚÍ´·ô", "") + url.Substring(6);
        }

        log.Trace(
            LogText.Format(Decode("", "V\u0082.R"))
        );
        // Assigning Source starts loading; OnMediaOpened runs later, when the element reports the
        // media open.
        mediaElement.Source = new System.Uri(url);
    }

    public void Clear()
    {
        StopPlayback();
        mediaElement.Source = null;
        AspectRatio = 0;
        IsLoaded = false;
        // Invoked last, so the callback sees a stopped player with no source.
        ClearedCallback?.Invoke();
    }

    public void TogglePlayback()
    {
        if (isPlaying)
        {
            PausePlayback();
        }
        else
        {
            ResumePlayback();
        }
    }

    public void SkipSeconds(double secondsOffset)
    {
        SkipSeconds(secondsOffset, 150);
    }

    public void SeekTo(double position)
    {
        mediaElement.Position = TimeSpan.FromSeconds(position);
        // A zero offset skips both clamping branches, so this only runs the preview cycle when
        // paused and the new frame becomes visible.
        SkipSeconds(0, 150);
    }

    private void SkipSeconds(double secondsOffset, int delayBeforeKeepPlaying, Action callback = null)
    {
        var offset = TimeSpan.FromSeconds(secondsOffset);
        var cur = mediaElement.Position;
        // Forward skips stop one second short of the end: at 58.5 s of 60 s, +1 s would reach 59.5
        // s, which is not below 59 s, so the position becomes 59 s; nothing moves while the
        // duration is unknown.
        if (secondsOffset > 0)
        {
            if (mediaElement.NaturalDuration.HasTimeSpan)
            {
                if (mediaElement.NaturalDuration.TimeSpan - TimeSpan.FromSeconds(SECONDS_STEP_OFFSET) >
                    cur + offset)
                    mediaElement.Position += offset;
                else
                    mediaElement.Position = mediaElement.NaturalDuration.TimeSpan -
                                            TimeSpan.FromSeconds(SECONDS_STEP_OFFSET);
            }
        }
        else if (secondsOffset < 0)
        {
            // Backward skips clamp at zero, e.g. 0.4 s minus 1 s lands on 0.
            if (cur + offset < TimeSpan.Zero)
                mediaElement.Position = TimeSpan.Zero;
            else
                mediaElement.Position += offset;
        }

        if (!isPlaying)
        {
            previewPosition = mediaElement.Position;
            if (!isPreviewing)
            {
                isPreviewing = true;
                // Playing while paused renders the frame at the new position; the position is set
                // again because starting playback can move it.
                mediaElement.Play();
                mediaElement.Position = previewPosition;
                // After the delay, pauses and restores the latest previewPosition, which later
                // seeks may have changed, then runs the callback and reopens previews.
                ShellCommands.AddTimeout(delayBeforeKeepPlaying, () =>
                {
                    mediaElement.Pause();
                    mediaElement.Position = previewPosition;
                    callback?.Invoke();
                    isPreviewing = false;
                    return false;
                });
            }
        }
    }

    public void StopPlayback()
    {
        mediaElement.IsMuted = true;
        // Unlike Pause, Stop returns the element to the start of the media.
        mediaElement.Stop();
        isPlaying = false;
    }

    public void PausePlayback()
    {
        mediaElement.IsMuted = true;
        mediaElement.Pause();
        isPlaying = false;
    }

    public void ResumePlayback()
    {
        mediaElement.IsMuted = false;
        mediaElement.Play();
        isPlaying = true;
    }

    private static readonly ILogger log =
        LogFactory.
            GetLogger(Decode("±\u0084\u0096¸phyy0rE]^.?<x\u001C\u0014\u001B\\.ééêúëÐçÔÜÖ§\u009D¸º\u009B\u008C\u0082", "c\u008B\u0018Þ`r"));
        
    /// <summary>
    /// Static and shared by all instances; the Extensions property returns this same set.
    /// </summary>
    public static readonly HashSet<string> SupportedExtensions = new()
        { Decode("\u0012éû", ""), Decode("\u0002\u0006I", "Ñ©L§ñ«È|³2à2"), Decode("Ö÷úç", "3\u0011ð\u0089MKc"), Decode("\u0086ÇÊ7", "uÈÞÑÌî\u0011J<q§\u0014"), Decode("×±\u00AD¨", "âÕ¸Io"), Decode("MWI", ""), Decode("ÓÏ©", "\u008F^×ì±WÝÄti%{\u0005\u000Cò"), Decode("i`d", "!r¡Î¦R"), Decode("{~l", "lÉñãFê\u0093Öo"), Decode("FB\n", "É\u001BHý\u009Bg\u009B\u00AD"), Decode("ñìâ", "<¤\u0082#âH"), Decode("ãèó", ""), Decode("\u000Fåà", "\u0012ÆëºÃW\u0092e8?ý"), Decode("ØÛÜ", "£EK{q"), Decode("\u001E\u0002", "\u0084\u001A#¨K¡"), Decode("efp{", "n\u00A0ç\u000CVÉÙ\u0004¢\u0092Ë+\u00063") };
}
