// Small working replacement of the Lexic name generator plug-in: a component whose GetNextRandomName
// gives a new random name. It hands on to the Bogus package (NuGet) for the names rather than holding
// name lists; each generator seeds its Bogus randomizer from UnityEngine.Random on first use, so runs
// with a seeded Random give the same names.
using UnityEngine;

namespace Lexic
{
	public class NameGenerator : MonoBehaviour
	{
		Bogus.DataSets.Name names;

		public string GetNextRandomName()
		{
			if (names == null)
				names = new Bogus.DataSets.Name("en") { Random = new Bogus.Randomizer(Random.Range(int.MinValue, int.MaxValue)) };
			return names.FirstName();
		}
	}
}
