using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The skill editor's data and the skill, model and frame effects, in cases no round reaches:
/// each is made on a bare object and driven frame by frame.</summary>
[Collection("game")]
public class SkillEffectTests : IDisposable
{
	public SkillEffectTests() { Engine.Reset(); }

	public void Dispose() { Engine.Reset(); }

	[Fact]
	public void PlayingASkillIDWithNoSkillIsDroppedAndLeavesTheSkillsFree()
	{
		var skills = new GameObject("skills").AddComponent<BESkill>();
		skills.AddSkill();
		skills.Play(new PlaySkillData { SkillID = 1 });
		Assert.False(skills.IsPlayIng);
	}

	[Fact]
	public void PastingASkillCopiesItsPassiveDataAndTheEffectsBothHave()
	{
		var data = new GameObject("data").AddComponent<BESkillData>();
		data.AddSkillData();
		data.AddSkillData();
		data.mySkillData[1].AddSkillEffect();
		data.mySkillData[0].PassiveData.AttributeValue = 3;
		data.Past(1, data.Copy(0));
		Assert.Equal(3, data.mySkillData[1].PassiveData.AttributeValue);
		data.mySkillData[1].PassiveData.AttributeValue = 5;
		Assert.Equal(3, data.mySkillData[0].PassiveData.AttributeValue);
	}
}
