/*
 * Checks that GameData saves to and loads from the file in persistentDataPath, keeps a single
 * instance and keeps only the best score.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameDataTests : GameTest
{
	static GameData NewGameData() => new GameObject("GameData").AddComponent<GameData>();

	[Fact]
	public void WhatOneGameDataSavesANewOneLoads()
	{
		var first = NewGameData();
		first.plane = "PlaneC";
		first.level = 3;
		first.noPlays = 7;
		first.SetScore(1200);
		Assert.Same(first, GameData.gD);
		var duplicate = NewGameData();
		// After one step the second GameData must be destroyed while gD still holds the first.
		Engine.Step(0.1f);
		Assert.False(duplicate);

		// Clearing gD lets the next GameData take its place, and its values must come from the
		// file.
		GameData.gD = null;
		var second = NewGameData();
		Assert.Equal(("PlaneC", 3, 7, 1200), (second.plane, second.level, second.noPlays, second.score));
	}

	[Fact]
	public void AnUnreadableFileLeavesTheValues()
	{
		File.WriteAllText(Application.persistentDataPath + "/gameData.dat", "not json");
		var data = NewGameData();
		Assert.Equal(("PlaneA", 1, 0), (data.plane, data.level, data.score));
		// A file holding JSON null must leave the values as well.
		File.WriteAllText(Application.persistentDataPath + "/gameData.dat", "null");
		data.Load();
		Assert.Equal("PlaneA", data.plane);
	}

	[Fact]
	public void SetScoreKeepsTheBest()
	{
		var data = NewGameData();
		data.SetScore(500);
		data.SetScore(300);
		Assert.Equal(500, data.score);
		data.score = 0;
		data.Load();
		Assert.Equal(500, data.score);
	}
}
