/*
 * Holds one shared splash window. Callers assign it through Splash and then show or close it; both
 * calls do nothing while no window is assigned.
 */
using System;
using System.Windows;

namespace Nortevo
{
    public static class Splasher
    {
        static Window mSplash;
        public  static Window Splash
        {
            get { return mSplash; }
            set { mSplash = value; }
        }

        public static void ShowSplash()
        {
            if (mSplash != null)
            {
                mSplash.Show();
            }
        }

        public static void CloseSplash()
        {
            if (mSplash != null)
            {
                // mSplash is not cleared after closing, so Splash still returns the closed window
                // afterwards.
                mSplash.Close();
                if (mSplash is IDisposable)
                {
                    (mSplash as IDisposable).Dispose();
                }
            }
        }
    }
}
