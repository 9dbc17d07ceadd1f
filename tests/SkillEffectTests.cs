/*
 * Builds single components on bare GameObjects and steps the engine by frames or seconds to reach
 * effect and editor classes outside a round. The constructor and Dispose both reset the engine, so
 * objects, time scale and errors do not carry from one test to the next.
 */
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
	public void AParticleTimeEffectStaysAndStepsItsParticlesByRealTimeWhenTimeIsScaled()
	{
		var effect = new GameObject("effect", typeof(ParticleSystem)).AddComponent<ParticleTimeEffect>();
		Time.timeScale = 0.5f;
		Engine.Run(0.5f);
		Assert.True(effect);
		// At time scale 0.5 the effect still exists after 0.5 s, and its particle time equals the
		// real time since it started, to three places.
		Assert.Equal(Time.realtimeSinceStartup - effect.starttime, effect.particleLastTime, 3);
	}

	/// <summary>
	/// Every frame lasts 0.1 s, and limit goes to LoopCount.
	/// </summary>
	static (TextureAni, UISprite) Ani(LoopType loop, int limit, params string[] frames)
	{
		var go = new GameObject("ani");
		var sprite = go.AddComponent<UISprite>();
		var ani = go.AddComponent<TextureAni>();
		ani.mRenderType = RenderType.Ngui;
		ani.mUISprite = sprite;
		ani.mLoopType = loop;
		ani.LoopCount = limit;
		ani.mTextureData = frames.Select(f => new TextureData { spritename = f, yieldT = 0.1f }).ToArray();
		return (ani, sprite);
	}

	[Fact]
	public void ATextureAniShowsEveryFrameAndStopsAtItsLoopLimit()
	{
		var (loop, sprite) = Ani(LoopType.loop, 2, "f0", "f1");
		var (once, single) = Ani(LoopType.once, 0, "s0");
		var shown = new List<string>();
		for (int i = 0; i < 60; i++, Engine.Step())
			if (sprite.spriteName != "" && shown.LastOrDefault() != sprite.spriteName) shown.Add(sprite.spriteName);
		// A loop limit of 2 over two frames shows f0, f1 twice and then stops.
		Assert.Equal(new[] { "f0", "f1", "f0", "f1" }, shown);
		Assert.False(loop.isPlayIng);
		Assert.Equal("s0", single.spriteName);
		Assert.False(once.isPlayIng);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayingASkillIDWithNoSkillIsDroppedAndLeavesTheSkillsFree()
	{
		var skills = new GameObject("skills").AddComponent<BESkill>();
		skills.AddSkill();
		// With one skill added, SkillID 1 finds none, and Play leaves IsPlayIng false.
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
		// The source keeps 3 after the copy changes, so Past does not share the PassiveData
		// object.
		Assert.Equal(3, data.mySkillData[0].PassiveData.AttributeValue);
	}

	[Fact]
	public void AFlashCameraClipPutsTheBackgroundBackAndEndsItsScrollAndRotation()
	{
		var follow = new GameObject("camera").AddComponent<TargetFollow>();
		var back = new GameObject("back", typeof(MeshRenderer)).AddComponent<CameraBGEffect_Top>();
		var material = back.GetComponent<MeshRenderer>().material;
		var first = material.mainTexture = new Texture2D();
		follow.CameraEffect[0] = back;
		Engine.Step();
		// The clip swaps in CameraBackJPG, rotates it at 90 and scrolls along x; CameraEnd must
		// stop both and restore the first texture.
		var clip = new SkillClip { CameraType = 5, RoteStart = true, CameraJPGRoteSpeed = 90, CameraBackJPG = new Texture2D(), DrawUVDir = new Vector2(1, 0), ClipEndTime = 1 };
		clip.targetPlaySkillData = new PlaySkillData { CameraTargetFollow = follow };
		clip.CameraStart();
		Engine.Run(0.5f);
		Assert.True(back.RoleButton);
		clip.CameraEnd();
		Assert.False(back.RoleButton);
		Assert.Same(first, material.mainTexture);
		var offset = material.mainTextureOffset;
		Engine.Run(0.5f);
		// An unchanged offset after another 0.5 s shows the scroll has stopped.
		Assert.Equal(offset, material.mainTextureOffset);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AModelFadedOutByHideModelAIsShownAgainByShowModelA()
	{
		var model = new GameObject("model", typeof(MeshRenderer));
		var effect = model.AddComponent<ModelEffect>();
		var material = model.GetComponent<MeshRenderer>().material;
		effect.HideModelA(0);
		Engine.Run(2);
		Assert.Equal(0, material.color.a);
		effect.ShowModelA(0);
		// ShowModelA restores alpha 1 at once, with no frame step between.
		Assert.Equal(1, material.color.a);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AStraightChainKeepsItsSidePointsAcrossTheChain()
	{
		var link = new GameObject("link").AddComponent<Link>();
		link.P_P = new GameObject("P");
		link.P_A1 = new GameObject("A1");
		link.P_A2 = new GameObject("A2");
		Engine.Step();
		// One Step builds six points, each with A1 3 above its P and A2 3 below.
		Assert.Equal(6, link.Points.Count);
		foreach (var p in link.Points)
		{
			Assert.Equal(p.P.transform.position + new Vector3(0, 3, 0), p.A1.transform.position);
			Assert.Equal(p.P.transform.position - new Vector3(0, 3, 0), p.A2.transform.position);
		}
		Assert.Empty(Engine.Errors);
	}
}
