// Stand-in for the outside Phonetic library, which no registry serves.
// Builds the spelling variants of a name from substitution rules, with only the members the program calls.
using System.Collections;

namespace Phonetic
{
	/// <summary>
	/// Rules are pairs "a=b" separated by ';' (e.g. "ph=f;ck=k;aa=å"): each pair says the two spellings sound alike.
	/// </summary>
	public class PhoneticSearcher
	{
		private readonly ArrayList aRules = new ArrayList();

		public PhoneticSearcher(string pRules)
		{
			foreach (string lRule in (pRules ?? "").Split(';'))
			{
				string[] lPair = lRule.Split('=');
				if (lPair.Length == 2 && lPair[0].Trim() != "" && lPair[1].Trim() != "")
				{
					aRules.Add(new string[] { lPair[0].Trim().ToLower(), lPair[1].Trim().ToLower() });
					aRules.Add(new string[] { lPair[1].Trim().ToLower(), lPair[0].Trim().ToLower() });
				}
			}
		}

		/// <summary>
		/// The keys of the result are the pattern and every variant reached by at most pDistance rule substitutions.
		/// </summary>
		public Hashtable createMatches(string pPattern, int pDistance)
		{
			Hashtable lMatches = new Hashtable();
			ArrayList lFront = new ArrayList();
			lFront.Add(pPattern.ToLower());
			lMatches[pPattern.ToLower()] = 0;
			for (int lStep = 1; lStep <= pDistance; lStep++)
			{
				ArrayList lNext = new ArrayList();
				foreach (string lWord in lFront)
				{
					foreach (string[] lRule in aRules)
					{
						for (int i = lWord.IndexOf(lRule[0]); i >= 0; i = lWord.IndexOf(lRule[0], i + 1))
						{
							string lVariant = lWord.Substring(0, i) + lRule[1] + lWord.Substring(i + lRule[0].Length);
							if (!lMatches.ContainsKey(lVariant))
							{
								lMatches[lVariant] = lStep;
								lNext.Add(lVariant);
							}
						}
					}
				}
				lFront = lNext;
			}
			return lMatches;
		}
	}
}
