namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Result of an accept quest call.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// The quest was accepted.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The input to accept the quest was bad.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// An internal error occurred while trying to accept the quest.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// the user wasn't authorized to accept the quest.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The accept quest call timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The quest is no longer available to the player.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// The quest has not yet begun.
        /// </summary>
        QuestNotStarted = 6
    }

    /// <summary>
    /// Result of a claim quest milestone call.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// The milestone was successfully claimed. It is up to the
        /// caller to grant the rewards.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The input to the claim call was bad.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// An internal error occurred.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// The user was not authorized to claim the milestone.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// The call to claim the milestone timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// The milestone has already been claimed.
        /// </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>
        /// The claim milestone call completed but the server failed
        /// to claim the milestone.
        /// </summary>
        MilestoneClaimFailed = 6
    }

    /// <summary>
    /// State of the quest.
    /// </summary>
    public enum QuestState
    {
        /// <summary>
        /// The quest has not yet begun. It will be visible to the player
        /// but the player will not be able to accept it until it has begun.
        /// </summary>
        Upcoming = 1,

        /// <summary>
        /// The quest is open and available to be accepted.
        /// </summary>
        Open = 2,

        /// <summary>
        /// The quest has been accepted by the player. Any events in the quest
        /// which are relevant (contributed to milestones) to this player will
        /// begin to affect quest progress.
        /// </summary>
        Accepted = 3,

        /// <summary>
        /// The quest is completed. This means all milestones have been claimed.
        /// The player can continue playing, but no additional rewards will be
        /// given once the quest is completed.
        /// </summary>
        Completed = 4,

        /// <summary>
        /// The quest has ended. It will no longer accept new milestones nor
        /// will any externally applied increments be applied to it.
        /// </summary>
        Expired = 5,

        /// <summary>
        /// This quest has been failed. Either some input was bad or the
        /// server did not accept the quest due to an internal error.
        /// </summary>
        Failed = 6
    }

    /// <summary>
    /// State of a quest milestone.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// The milestone is completed. At this point it is up to the client
        /// to call claimMilestone to actually claim the milestone and receive
        /// the rewards.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// The milestone has not been completed. Typically in this state the
        /// user can see the current progress towards the milestone but is unable
        /// to claim the milestone.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// The milestone has not yet started. Either the quest was not accepted
        /// or is not started.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// The milestone has been claimed. The rewards were given when
        /// claimMilestone was called successfully.
        /// </summary>
        Claimed = 4
    }
}
