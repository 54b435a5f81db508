using UnityEngine;

namespace Assets.Project.Scripts.Network
{
    /// <summary>
    /// A custom class that has to be serializable
    /// </summary>
    [System.Serializable]
    public class ScoreContext
    {
        /// <summary>
        /// The number of wins
        /// </summary>
        public int nbWin;

        /// <summary>
        /// The number of losses
        /// </summary>
        public int nbLose;

        /// <summary>
        /// The number of level
        /// </summary>
        public int prestige;

        /// <summary>
        /// The total score of player
        /// </summary>
        public int totalScore;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScoreContext"/> class.
        /// </summary>
        public ScoreContext()
        {
        }

        /// <summary>
        /// Computes the total score.
        /// </summary>
        public void ComputeTotalScore()
        {
            // Each win counts 100 and prestige adds one point per level, so 3 wins with prestige 7
            // give 307; losses never change the total.
            totalScore = nbWin * 100 + prestige;
        }
    }
}
