// Last bloom pass: the blurred bright parts (drawn, in sampler 0) are added over the frame
// (BaseTexture), each first brought to its saturation and weighted by its intensity.

sampler BloomSampler : register(s0);

texture BaseTexture;
sampler BaseSampler = sampler_state { Texture = (BaseTexture); };

float BloomIntensity;
float BaseIntensity;
float BloomSaturation;
float BaseSaturation;

float4 Saturate(float4 color, float saturation)
{
    float grey = dot(color.rgb, float3(0.3, 0.59, 0.11));
    return lerp(grey, color, saturation);
}

float4 PixelShaderFunction(float2 texCoord : TEXCOORD0) : COLOR0
{
    float4 bloom = Saturate(tex2D(BloomSampler, texCoord), BloomSaturation) * BloomIntensity;
    float4 base = Saturate(tex2D(BaseSampler, texCoord), BaseSaturation) * BaseIntensity;
    return saturate(base + bloom);
}

technique BloomCombine
{
    pass Pass1
    {
        PixelShader = compile ps_3_0 PixelShaderFunction();
    }
}
