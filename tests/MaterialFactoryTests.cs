/*
 * Checks that MaterialFactory builds one material per loaded shader name and keeps returning it,
 * names and flags it as asserted, and throws ArgumentException for a shader not yet loaded. After
 * Dispose, the old material is destroyed and a fresh one is built.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MaterialFactoryTests
{
    [Fact]
    public void CachesOneMaterialPerShaderUntilDisposed()
    {
        Engine.Reset();
        Engine.LoadShader("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();

        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);

        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Fog"));
        Engine.LoadShader("Hidden/Post FX/Fog");
        Assert.Equal("PostFX - Fog", factory.Get("Hidden/Post FX/Fog").name);

        factory.Dispose();
        Assert.False(bloom);
        var fresh = factory.Get("Hidden/Post FX/Bloom");
        Assert.True(fresh);
        Assert.NotSame(bloom, fresh);
    }
}
