/*
 * Checks play inside a level: where a tap mark lands on floors, stairs and a box friend, dragging
 * floor groups, turning and snapping a platform, the lifter, a one-time floor switch, the box
 * follower and the dragon's animators. The constructor loads scene 12, and because xUnit creates a
 * new instance of the class for each test, every test starts from a freshly loaded level.
 */
using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest
{
	public LevelPlayTests()
	{
		LoadScene(12);
	}

	/// <summary>
	/// Read on each use, so it gives the mark's position after the latest tap.
	/// </summary>
	static Vector3 Particle => Named("TapParticle").transform.position;

	[Fact]
	public void TappingAFloorMarksItsTopWithSoundAndParticles()
	{
		Run("tap Floor2");
		Assert.Equal(1, Count("Sound FloorTap"));
		Assert.Equal(0.8f, Named("Feedback").GetComponent<AudioSource>().pitch);
		Assert.True(Named("TapParticle").GetComponent<ParticleSystem>().isPlaying);
		// The mark is expected at y -6 plus 0.51 and x -3; the third argument compares to three
		// decimal places.
		Assert.Equal(-6 + 0.51f, Particle.y, 3);
		Assert.Equal(-3, Particle.x, 3);
		// The particles are expected to have stopped within 0.4 seconds.
		Run("wait 0.4");
		Assert.False(Named("TapParticle").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void StairsAndFootFloorsPlaceTheMarkDifferently()
	{
		Run("tap Stairs");
		// Stairs use an offset of 0.06 and a tilted rotation of (315, 90, 0), while FOOTPath uses
		// 0.66 and no rotation.
		Assert.Equal(-6 + 0.06f, Particle.y, 3);
		Assert.Equal(new Vector3(315, 90, 0).ToString(), Named("TapParticle").transform.eulerAngles.ToString());
		Run("tap FOOTPath");
		Assert.Equal(-6 + 0.66f, Particle.y, 3);
		Assert.Equal(Vector3.zero.ToString(), Named("TapParticle").transform.eulerAngles.ToString());
	}

	[Fact]
	public void ABoxFriendStandsForItsFloorUntilItReachesItsDestination()
	{
		// The first tap marks x -4; once StandingFloor is set to Floor3 and half a second has
		// passed, the same tap marks x -2.
		Run("tap BoxFriend");
		Assert.Equal(-4, Particle.x, 3);
		Named("BoxFriend").GetComponent<BoxFriendMove>().StandingFloor = Named("Floor3");
		Run("wait 0.5", "tap BoxFriend");
		Assert.Equal(-2, Particle.x, 3);
	}

	[Fact]
	public void NoMarkOnANonFloorWhileInputIsRestrictedOrInScene7()
	{
		// None of the four taps may play the floor sound: on the player, on an empty point, with
		// input restricted, and in scene 7.
		Run("tap Player", "tap 5 5");
		GameManager.ManagerRef.isPlayerInputRestricted = true;
		Run("tap Floor2");
		LoadScene(7);
		Run("tap Floor2");
		Assert.Equal(0, Count("Sound FloorTap"));
	}

	[Fact]
	public void DraggingAFloorGroupMovesItToItsLimitWithTheNpcAndReleaseFreesIt()
	{
		// Dragging left moves the group to x 1 and 2 and keeps the NPC below x 3, and the group ID
		// reads -1 once released; dragging right then moves it to x 3 and 4.
		Run("drag 828 384 600 384");
		Assert.Equal(1, Named("MoveFloor1").transform.position.x, 3);
		Assert.Equal(2, Named("MoveFloor2").transform.position.x, 3);
		Assert.True(Named("NPC").transform.position.x < 3);
		Assert.Equal(-1, GameManager.FloorMovementGroupID);

		Run("drag 636 384 900 384");
		Assert.Equal(3, Named("MoveFloor1").transform.position.x, 3);
		Assert.Equal(4, Named("MoveFloor2").transform.position.x, 3);
	}

	[Fact]
	public void ARotatedPlatformSnapsToARightAngleAndSetsThePlayerOnIt()
	{
		Named("Floor2").AddComponent<Rotating>();
		// These three drags leave the platform at angle 0; the following drag turns it partway,
		// and within a second it settles at 90 with the platform at (2, 1, 0) and the player set
		// on it at (2, 2, 0), also turned 90.
		Run("drag 828 384 600 384", "drag 1000 1056 1000 1300", "drag 252 384 1000 384");
		Assert.Equal(0, Named("Platform").transform.eulerAngles.z, 3);

		Run("drag 796 1180 700 1056");
		Assert.NotEqual(0, Named("Platform").transform.eulerAngles.z);
		Run("wait 1");
		Assert.Equal(90, Named("Platform").transform.eulerAngles.z, 3);
		Assert.Equal(new Vector3(2, 1, 0).ToString(), Named("Platform").transform.position.ToString());
		Assert.Equal(new Vector3(2, 2, 0).ToString(), Named("Player").transform.position.ToString());
		Assert.Equal(90, Named("Player").transform.eulerAngles.z, 3);
		Assert.False(GameManager.ManagerRef.isResetProgressing());
	}

	[Fact]
	public void ASmallTurnSnapsBack()
	{
		// A vertical drag leaves a partial angle that returns to 0 within a second, with the
		// platform at (3, 2, 0); a short drag leaves 0 at once, and RotationGroupID reads -1
		// afterwards.
		Run("drag 796 1180 796 1700");
		Assert.NotEqual(0, Named("Platform").transform.eulerAngles.z);
		Run("wait 1");
		Assert.Equal(0, Named("Platform").transform.eulerAngles.z, 3);
		Assert.Equal(new Vector3(3, 2, 0).ToString(), Named("Platform").transform.position.ToString());

		Run("drag 796 1180 764 1304");
		Assert.Equal(0, Named("Platform").transform.eulerAngles.z, 3);
		Run("wait 1");
		Assert.Equal(-1, GameManager.RotationGroupID);
	}

	[Fact]
	public void TheLifterMovesFromOneLimitToTheOtherWhenEntered()
	{
		LifterAuto lifter = Named("Lifter").GetComponent<LifterAuto>();
		Assert.False(lifter.CheckIsPillarMoving());
		// Stepping to y 2 starts the lifter, which stops at y -1 within two seconds; stepping down
		// and back onto it sends it to y 2.
		Run("move Player -3 2 0");
		Assert.True(lifter.CheckIsPillarMoving());
		Run("wait 2");
		Assert.False(lifter.CheckIsPillarMoving());
		Assert.Equal(-1, lifter.GetPillarPosition().y);

		Run("move Player -3 0 0", "move Player -3 -1 0", "wait 2");
		Assert.Equal(2, lifter.GetPillarPosition().y);
	}

	[Fact]
	public void AFloorSwitchActsOnItsFirstEntryOnly()
	{
		// Reaching y 6 shows HiddenBridge; after it is hidden, leaving and stepping back does not
		// show it again.
		Run("move Player -3 6 0");
		Assert.True(Named("HiddenBridge").activeSelf);
		Named("HiddenBridge").SetActive(false);
		Run("move Player -3 4 0", "move Player -3 6 0");
		Assert.False(Named("HiddenBridge").activeSelf);
	}

	[Fact]
	public void TheFollowerCopiesTheBoxFriendEachFrame()
	{
		// Right after the move the follower is expected at exactly the box friend's position.
		Run("move BoxFriend 0 -3 0");
		Assert.Equal(Named("BoxFriend").transform.position.ToString(), Named("BoxFollower").transform.position.ToString());
	}

	[Fact]
	public void TheDragonsAnimatorsStayOffUntilItsEvent()
	{
		// Both animators stay disabled until DragonWake is sent.
		Assert.False(Named("DragonHead").GetComponent<Animator>().enabled);
		Assert.False(Named("DragonTail").GetComponent<Animator>().enabled);
		Run("event DragonWake");
		Assert.True(Named("DragonHead").GetComponent<Animator>().enabled);
		Assert.True(Named("DragonTail").GetComponent<Animator>().enabled);
	}
}
