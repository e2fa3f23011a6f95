// First bloom pass: keeps the pixels whose brightness is above BloomThreshold, black elsewhere.

sampler TextureSampler : register(s0);

float BloomThreshold;

float4 PixelShaderFunction(float2 texCoord : TEXCOORD0) : COLOR0
{
    float4 color = tex2D(TextureSampler, texCoord);
    float brightness = dot(color.rgb, float3(0.3, 0.59, 0.11));
    return color * step(BloomThreshold, brightness);
}

technique BloomExtract
{
    pass Pass1
    {
        PixelShader = compile ps_3_0 PixelShaderFunction();
    }
}
