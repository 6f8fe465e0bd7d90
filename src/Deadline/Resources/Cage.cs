using UnityEngine;

namespace Deadline.Resources
{
	/// <summary>
	/// While opening, drains the progress bar that Open filled; once it is empty, the animal inside
	/// becomes the player's ally and the cage is gone. Leaving before that starts it over.
	/// </summary>
	public class Cage : MonoBehaviour
	{
		public bool isOpening;
		public Animal animal;
		public float openTime = 3f;

		float progress = 1f;

		void Update()
		{
			// Walking away cancels the opening: its bar goes, and the next one starts full as Open shows it.
			if (!isOpening)
			{
				if (progress < 1f)
				{
					progress = 1f;
					UIController.Instance.progressBar.gameObject.SetActive(false);
				}
				return;
			}

			progress -= Time.deltaTime / openTime;
			UIController.Instance.progressBar.FillAmount = progress;
			if (progress <= 0)
			{
				AllyAbility ally = animal.GetAbility<AllyAbility>();
				if (ally != null)
					ally.isAlly = true;
				animal.side = Animal.Side.Ally;
				animal.transform.parent = null;
				Player.Instance.GetAbility<GetAllysAbility>().allies.Add(animal);
				UIController.Instance.progressBar.gameObject.SetActive(false);
				Destroy(gameObject);
			}
		}
	}
}
