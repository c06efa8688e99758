using UnityEngine;

/// <summary>
/// The helicopter store screen.
/// </summary>
public class StoreUIManager : UIManagerComponent {

	// The order is fixed: WorkshopUIManager indexes HeliParent and Helis with these values.
	public enum StoreHeliType {
		LITTLEBIRD,
		KAWASAKI,
		HIND,
		APACHE
	}

	public StoreHeliType SelectedHeli { get; private set; }

	/// <summary>
	/// Shows a helicopter: caches its saved buy timer for the countdown and rush cost, and previews
	/// it with the saved weapons on the workshop's models. The workshop is reached through the
	/// UIManager, because it is hidden while the store is open.
	/// </summary>
	public void SelectHeli(StoreHeliType heli) {
		SelectedHeli = heli;
		TimerPreference.HeliBuy = TimerPreference.GetHeliBuyTimer((int)heli);
		FindObjectOfType<UIManager>().Workshop.HeliView(heli);
	}
}
