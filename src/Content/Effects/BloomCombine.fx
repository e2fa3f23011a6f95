// Last bloom pass: the blurred bright parts (BloomTexture) are added over the frame (drawn, in
// sampler 0), each first brought to its saturation and weighted by its intensity.

sampler BaseSampler : register(s0);

texture BloomTexture;
sampler BloomSampler = sampler_state { Texture = (BloomTexture); };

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
