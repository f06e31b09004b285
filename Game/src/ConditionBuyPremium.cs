/// <summary>
/// True as soon as any listed type appears in the factory's allowedPremiumTypes or fullFreeTypes.
/// An empty types array, or no overlap, gives false.
/// </summary>
public class ConditionBuyPremium : QuestCondition
{
	public AnimalType[] types;

	public override bool IsFulfilled()
	{
		//are we waiting for premium
		AnimalType[] premiumTypes = Game.GetAnimalFactory().allowedPremiumTypes;
		for(int i=0; i<types.Length; ++i) {
			for(int j=0; j<premiumTypes.Length; ++j) {
				if(types[i] == premiumTypes[j]) {
					return true;
				}
			}
		}

		//do we have enough animals?
		AnimalType[] freeTypes = Game.GetAnimalFactory().fullFreeTypes;
		for(int i=0; i<types.Length; ++i) {
			for(int j=0; j<freeTypes.Length; ++j) {
				if(types[i] == freeTypes[j]) {
					return true;
				}
			}
		}
		
		return false;
	}

}
