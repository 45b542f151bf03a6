/// <summary>
/// Actor kinds. The numbers are data keys: the ids of ActorConfigs/actor_type (id=prefab path),
/// the type byte of each ActorConfig entry and the actor ids of the game load table. Scene pieces
/// are 0-9, pickups 10-29, obstacles and enemies 30 up.
/// </summary>
public enum EActorType : byte
{
	hero = 0,
	normalCamera = 1,
	aBlock = 2,
	blockEnterDoor = 3,
	routeEnterDoor = 4,
	relivePos = 5,
	nullPos = 6,
	bossQTE = 7,

	coin = 10,
	flyCoin = 11,
	goodsFly = 12,
	car = 13,
	carEnd = 14,
	Magnet = 15,
	BigJump = 16,
	doubleScore = 17,
	HuDun = 18,
	FastMove = 19,
	shoot = 20,
	shootEnd = 21,
	ItemRandom = 22,
	leftRun = 23,

	ObsBarrierA = 30,
	obsAbyss = 31,
	obsFencesA = 32,
	obsFencesB = 33,
	obsFencesC = 34,
	obsFencesD = 35,
	obsHorseCar = 36,
	obsHorseCarWithLadder = 37,
	obsInvisibleWall = 38,
	tree01 = 39,
	moveCar = 40,
	zombie_girl = 41,
}

public enum EObstacleType
{
	barrier,
	fences,
	ignore,
	moveActor,
	zombie,
}

/// <summary>
/// Turn of the next block at a door, in degrees (BlockCtrl adds it to the road's heading).
/// </summary>
public enum EBlockRotation
{
	forward = 0,
	right = 90,
	left = -90,
}

/// <summary>
/// Route kinds as bits: a RouteEnterDoor takes the hero when its Pivot shares a bit with the
/// hero's mArmorType.
/// </summary>
public enum EFlyItem
{
	EFLY_ALL_MASK = 0xff,
}
