// Stands in for Xamarin.Mac's CoreAnimation: an animation added to a layer finishes at once.
using System;
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
    public static class CAFillMode
    {
        public static readonly string Backwards = "backwards";
        public static readonly string Forwards = "forwards";
    }

    public class CAAnimationStateEventArgs : EventArgs
    {
        public CAAnimationStateEventArgs(bool finished) { Finished = finished; }
        public bool Finished { get; }
    }

    public class CAAnimation : NSObject
    {
        public event EventHandler<CAAnimationStateEventArgs> AnimationStopped;
        public double Duration { get; set; }
        public bool AutoReverses { get; set; }
        public bool RemovedOnCompletion { get; set; } = true;
        public string FillMode { get; set; }
        internal void Finish() => AnimationStopped?.Invoke(this, new CAAnimationStateEventArgs(true));
    }

    public class CABasicAnimation : CAAnimation
    {
        public static CABasicAnimation FromKeyPath(string path) => new CABasicAnimation { KeyPath = path };
        public string KeyPath { get; set; }
        public NSObject From { get; set; }
        public NSObject To { get; set; }
    }

    public class CALayer : NSObject
    {
        public CGRect Frame { get; set; }
        public void AddAnimation(CAAnimation animation, string key) => animation.Finish();
    }
}
