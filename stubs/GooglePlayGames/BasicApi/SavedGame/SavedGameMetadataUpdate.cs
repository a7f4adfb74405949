// Stand-in for the Play Games plugin (not rebuilt): a change to a saved game's metadata.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        readonly TimeSpan? mNewPlayedTime;

        SavedGameMetadataUpdate(Builder builder) { mNewPlayedTime = builder.mNewPlayedTime; }

        public TimeSpan? UpdatedPlayedTime { get { return mNewPlayedTime; } }

        public struct Builder
        {
            internal TimeSpan? mNewPlayedTime;

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                mNewPlayedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(this); }
        }
    }
}
