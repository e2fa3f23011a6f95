// Draws the scene and lights up its edges: each pixel is compared with its four neighbours one
// pixel away, and the difference is added back, scaled by BetweenBeats (0 in normal play, rising
// towards 1 as the slowdown deepens).

sampler TextureSampler : register(s0);

float2 ViewportSize;
float BetweenBeats;

float4 PixelShaderFunction(float2 texCoord : TEXCOORD0) : COLOR0
{
    float2 texel = 1 / ViewportSize;
    float4 color = tex2D(TextureSampler, texCoord);
    float4 neighbours = tex2D(TextureSampler, texCoord + float2(texel.x, 0))
                      + tex2D(TextureSampler, texCoord - float2(texel.x, 0))
                      + tex2D(TextureSampler, texCoord + float2(0, texel.y))
                      + tex2D(TextureSampler, texCoord - float2(0, texel.y));
    float4 edge = abs(color * 4 - neighbours);
    return saturate(color + edge * BetweenBeats);
}

technique HighlightEdges
{
    pass Pass1
    {
        PixelShader = compile ps_3_0 PixelShaderFunction();
    }
}
