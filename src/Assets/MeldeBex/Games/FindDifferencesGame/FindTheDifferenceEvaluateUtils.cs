using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    /// <summary>
    /// Matches player marks to known difference spots; each spot can be credited to at most one
    /// mark.
    /// </summary>
    public class FindTheDifferenceEvaluateUtils
    {
        private static Logger logger = new Logger(typeof(FindTheDifferenceEvaluateUtils));

        /// <summary>
        /// Marks and spots are in zero-to-one image coordinates; points are clamped to 0 to 100.
        /// </summary>
        public static void evaluatePoints(List<Vector2> selectedPositions, TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame,
                    out int points, out int correctPositions)
        {
            bool first = true;
            // The indexes in this list are the spot ids used in the match lists.
            List<Vector2> differenceLocations = tweakValuesHereFindDifferencesGame.differenceLocations; // watch out order matters for some test
            int pointsPerFoundDifferences = tweakValuesHereFindDifferencesGame.pointsPerFoundDifferences;
            correctPositions = 0;
            // With no marks the result is 0 points and 0 correct.
            if (selectedPositions.Count == 0)
            {
                points = 0;
                return;
            }
            int pointsSum = 0;

            // null means not yet decided, true means the mark was credited to a spot, false means
            // it has no spot left.
            var correct = new bool?[selectedPositions.Count];

            var matchedMarkers = new List<List<int>>();

            // Check if markers match a marker in differenceLocations and map the ids in "matches"; O(m*n) as it has to iterate over both lists
            foreach (Vector2 position in selectedPositions)
            {
                logger.Debug("FindTheDifferenceEvaluateService:Checking point " + position.x + "x" + position.y);

                var matches = new List<int>();

                foreach (Vector2 diffLoc in differenceLocations)
                {
                    logger.Debug("FindTheDifferenceEvaluateService: Comparing with " + diffLoc.x + "x" + diffLoc.y);

                    double distance = Mathf.Sqrt(Mathf.Pow(diffLoc.x - position.x, 2f) + Mathf.Pow(diffLoc.y - position.y, 2f));

                    logger.Debug("FindTheDifferenceEvaluateService: Distance is " + distance);

                    // A mark matches every spot within 0.12 of the image size, so one mark can
                    // match several spots.
                    if (distance < 0.12f)
                    {
                        // IndexOf returns the first equal entry, so duplicate spot positions share
                        // one id.
                        matches.Add(differenceLocations.IndexOf(diffLoc));
                    }
                }

                matchedMarkers.Add(matches);
            }

            // Marks with exactly one candidate are settled first, and their spot is taken away
            // from the other marks.
            matchedMarkers = UpdateTrivial(matchedMarkers, correct);

            // Ambiguous marks are resolved from the smallest number of candidates upwards; if
            // fewer candidates appear, the loop steps back one size. Marks with more than 5
            // candidates stay null and score nothing.
            for (int i = 2; i <= 5; i++)
            {
                while (HasMultipleMatches(matchedMarkers, i, correct))
                {
                    // Update all where count is as high as multipleMatches for duplicates and then for others
                    matchedMarkers = UpdateExactMultipleMatches(matchedMarkers, i, correct);
                    matchedMarkers = UpdateMultipleMatches(matchedMarkers, i, correct);

                    if (i > 2 && HasMultipleMatches(matchedMarkers, i - 1, correct))
                    {
                        i--;
                    }
                }
            }

            for (int i = 0; i < correct.Length; i++)
            {
                bool? correctMatch = correct[i];
                if (correctMatch == null)
                {
                    logger.Debug("FindTheDifferenceEvaluateService: correct[" + i + "] was null");
                    continue;
                }
                if (correct[i] == first && correctMatch != null)
                {
                    pointsSum = pointsSum + pointsPerFoundDifferences;
                    correctPositions++;
                }
            }

            // Finding the required number of differences gives the maximum of 100.
            if (((float)pointsSum / (float)tweakValuesHereFindDifferencesGame.pointsPerFoundDifferences) >= tweakValuesHereFindDifferencesGame.necessaryDifferences)
            {
                pointsSum = 100;
            }

            // Final clamp to the range 0 to 100.
            if (pointsSum < 0)
            {
                pointsSum = 0;
            }
            else if (pointsSum > 100)
            {
                pointsSum = 100;
            }

            points = pointsSum;
        }


        /**
         * Updates List of Lists by checking for every inner List if it has length equal to 1.
         * If so, the entry in bool list correct is set to true
         * Furthermore, all occurrences of this element in other lists is removed and this
         * procedure is repeated with the other entries.
         * 
         * O(m*n);
         */
        private static List<List<int>> UpdateTrivial(List<List<int>> oldList, bool?[] correct)
        {
            bool update = true;
            // Repeats until a full pass settles nothing, because each removal can leave another
            // mark with only one candidate.
            while (update == true)
            { // do this for as long as changes were made
                update = false;
                for (int i = 0; i < correct.Length; i++)
                {
                    bool? entry = correct[i];
                    if (entry == null)
                    {
                        System.Collections.Generic.List<int> orig = oldList[i];
                        if (orig.Count == 0)
                        {
                            // A mark with no candidates left, either because nothing matched or
                            // because its spots were taken, counts as wrong.
                            correct[i] = false;
                        }
                        else if (orig.Count == 1)
                        {
                            correct[i] = true;
                            for (int j = 0; j < oldList.Count; j++)
                            {
                                System.Collections.Generic.List<int> list = oldList[j];
                                entry = correct[j];
                                if (entry == null)
                                {
                                    // Only undecided marks lose the spot; marks that are already
                                    // decided keep their lists.
                                    if (list.Contains(orig[0]))
                                    {
                                        list.Remove(orig[0]);
                                        update = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return oldList;
        }

        /**
         * Interested in all occurrences where n matches right at once as they must be correct (only if they are not declared as correct already)
         * This updates all entries that have n occurrences with the same elements and checks for every one of those n occurrences if n occurrences matches
         * note that those are also contained in correct) and if so declares the occurrences as true. Additionally, these elements are rejected from all
         * other lists
         * In other words we check if we can find n entries with each n occurrences that are the same
         * 
         * O(n^2 * m);
         */
        private static List<List<int>> UpdateExactMultipleMatches(List<List<int>> matches, int n, bool?[] correct)
        {
            for (int i = 0; i < correct.Length; i++)
            {
                bool? correctEntry = correct[i];
                if (correctEntry == null)
                {
                    System.Collections.Generic.List<int> sublist = matches[i];
                    if (sublist.Count == n)
                    {
                        for (int k = 0; k < matches.Count; k++)
                        {
                            if (k != i)
                            {
                                bool? entry2 = correct[k];
                                if (entry2 == null)
                                {
                                    System.Collections.Generic.List<int> sublist2 = matches[k];
                                    if (sublist2.Count == n && sublist2.SequenceEqual(sublist))
                                    {
                                        // we found a double entry
                                        correct[i] = true;
                                        correct[k] = true;

                                        // delete occurrence of this in all others
                                        for (int j = 0; j < matches.Count; j++)
                                        {
                                            bool? entry = correct[j];
                                            if (entry == null)
                                            {
                                                System.Collections.Generic.List<int> list = matches[j];

                                                if (list.Contains(sublist[0]))
                                                {
                                                    list.Remove(sublist[0]);
                                                }
                                                if (list.Contains(sublist[1]))
                                                {
                                                    list.Remove(sublist[1]);
                                                }
                                            }
                                        }
                                        // Settles any marks that were left with a single
                                        // candidate.
                                        matches = UpdateTrivial(matches, correct);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return matches;
        }

        /**
         * Interested in all entries where n matches exist but not all of them have the same entries
         * Looking for all entries with elements with n matches
         * If one is found the element(s) is (are) incrementally removed from other lists (i.e. the lists are updated) 
         * and set correct
         * 
         * O(m*n);
         */
        private static List<List<int>> UpdateMultipleMatches(List<List<int>> matches, int n, bool?[] correct)
        {
            for (int i = 0; i < correct.Length; i++)
            {
                bool? entry = correct[i];
                if (entry == null)
                {
                    System.Collections.Generic.List<int> list = matches[i];
                    if (list.Count == n)
                    {
                        // Credits the mark with its first candidate and frees the others for the
                        // remaining marks.
                        correct[i] = true;
                        for (int j = 0; j < matches.Count; j++)
                        {
                            System.Collections.Generic.List<int> list2 = matches[j];
                            entry = correct[j];
                            if (entry == null)
                            {
                                if (list2.Contains(list[0]))
                                {
                                    list2.Remove(list[0]);
                                }
                            }
                        }
                        // The removal can leave other marks with one or zero candidates, so those
                        // are settled right away.
                        matches = UpdateTrivial(matches, correct);
                    }
                }
            }
            return matches;
        }

        /**
         * Checks if argument has n matches
         */
        private static bool HasMultipleMatches(List<List<int>> matches, int n, bool?[] correct)
        {
            for (int i = 0; i < correct.Length; i++)
            {
                bool? entry = correct[i];
                if (entry == null)
                {
                    System.Collections.Generic.List<int> list = matches[i];
                    // Only undecided marks count.
                    if (list.Count == n)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
