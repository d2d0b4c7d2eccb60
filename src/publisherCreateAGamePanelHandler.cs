/// <summary>
/// The publisher's create-a-game panel: the same controls for a game only, over a fresh
/// publisher-backed WIPGame each time it opens. The publisher asks for an average review of 5,
/// tech level 1, or charges 100K.
/// </summary>
public class publisherCreateAGamePanelHandler : CreateAGamePanelHander {

	public static new publisherCreateAGamePanelHandler me;

	protected override void fresh()
	{
		me = this;
		WIPGame = new Project ();
		WIPGame.isBackedByPublisher = true;
		WIPGame.publisherMinRating = 5f;
		WIPGame.publisherRequiredPrice = 1;
		WIPGame.publisherPenalty = 100f;
	}
}
