/*
 * IComparer implementations, such as ArrayList.Sort uses: PR_FBScore items are ordered by highest
 * score first, and PR_FBScoresArray items by lowest CurLevel first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using NorlaNo;


/* Sorting helper */
public class SortByScoreHelper : IComparer
{
    public int Compare(object x, object y)
    {
        PR_FBScore FBScoreX = (PR_FBScore)x;
        PR_FBScore FBScoreY = (PR_FBScore)y;

        // The arguments are swapped to give descending order, so a score of 30 sorts before 10.
        return FBScoreY.ScoreData.CompareTo(FBScoreX.ScoreData);
    }
}

public class SortByLevelHelper : IComparer
{
	public int Compare(object x, object y)
	{
		PR_FBScoresArray FBScoresX = (PR_FBScoresArray)x;
		PR_FBScoresArray FBScoresY = (PR_FBScoresArray)y;
		
		return FBScoresX.CurLevel.CompareTo(FBScoresY.CurLevel);
	}
}
