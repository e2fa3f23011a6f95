// Second and third bloom passes: a gaussian blur along SampleStep (one texel across, then one
// down), BlurAmount being its standard deviation in texels.

sampler TextureSampler : register(s0);

float2 SampleStep;
float BlurAmount;

float4 PixelShaderFunction(float2 texCoord : TEXCOORD0) : COLOR0
{
    float4 sum = 0;
    float total = 0;
    for (int i = -7; i <= 7; i++)
    {
        float weight = exp(-(i * i) / (2 * BlurAmount * BlurAmount));
        sum += tex2D(TextureSampler, texCoord + SampleStep * i) * weight;
        total += weight;
    }
    return sum / total;
}

technique GaussianBlur
{
    pass Pass1
    {
        PixelShader = compile ps_3_0 PixelShaderFunction();
    }
}
