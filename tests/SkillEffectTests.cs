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
}
