/*
 * Loads crafting recipes from the Data/CraftData text asset in stages spread over several frames.
 * After waiting more than ten frames, it creates the recipe objects on load frame 10, sizes the
 * ingredient arrays on frame 50, parses the result type on frame 100 and fills in the ingredients
 * on frame 200. Each pass splits the stored lines by tab again.
 */
using UnityEngine;
using System;

public class DataLoader : MonoBehaviour
{
	public CraftingRecipe[] recipes;

	string[] strLines;
	string[] strLine;
	int loadFrame = 0;

	int waitFrames = 0;

	bool waited = false;

	private void Update()
	{
		if(!waited)
		{
			waitFrames++;
			if(waitFrames>10)
			{
				waited = true;
			}
		}

		if (waited)
		{
			loadFrame++;
			if (loadFrame == 10)
			{
				TextAsset TA = Resources.Load("Data/CraftData") as TextAsset;
				// One recipe per line; empty lines, such as the one after a trailing newline, are
				// dropped.
				strLines = TA.text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

				recipes = new CraftingRecipe[strLines.Length];

				for (int i = 0; i < recipes.Length; i++)
				{
					strLine = strLines[i].Split('\t');
					recipes[i] = new CraftingRecipe();
				}
			}
			else if (loadFrame == 50)
			{
				for (int i = 0; i < strLines.Length; i++)
				{
					strLine = strLines[i].Split('\t');
					// Each line holds the result followed by type/count pairs, so 5 fields give
					// (5-1)/2 = 2 ingredients, and an odd trailing field is ignored.
					recipes[i].ingredients = new CraftingIngredient[(strLine.Length - 1) / 2];
				}
			}
			else if (loadFrame == 100)
			{
				for (int i = 0; i < strLines.Length; i++)
				{
					strLine = strLines[i].Split('\t');


					recipes[i].result = (ItemType)Enum.Parse(typeof(ItemType), strLine[0]);
				}
			}
			else if (loadFrame == 200)
			{
				for (int i = 0; i < strLines.Length; i++)
				{
					strLine = strLines[i].Split('\t');
					for (int j = 0; j < (strLine.Length - 1) / 2; j++)
					{
						recipes[i].ingredients[j] = new CraftingIngredient();
						recipes[i].ingredients[j].type = (ItemType)Enum.Parse(typeof(ItemType), strLine[j * 2 + 1]);
						recipes[i].ingredients[j].count = int.Parse(strLine[j * 2 + 2]);
					}
				}
			}
		}
	}

}
