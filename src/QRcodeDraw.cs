/*
 * Draws QR codes and composes textures pixel by pixel on the CPU. CreateQRImage scales QRCoder's
 * module matrix by nearest-neighbour sampling and can stamp an icon in the centre.
 * MixImagAndQRCode copies a background and then draws a code over it. Each method builds a new
 * Texture2D and calls Apply once at the end.
 */
using System.Collections;
using System.Collections.Generic;
using QRCoder;
using UnityEngine;

/// <summary>
/// 二维码图片
/// </summary>
public class QRcodeDraw
{
    /// <summary>
    /// 生成 width×height 的二维码，中间放 icon（边长的四分之一，icon 为 null 时不放）
    /// </summary>
    public static Texture2D CreateQRImage(string content, int width, int height, Texture2D icon)
    {
        List<BitArray> matrix;
        // Level H keeps the code readable with the icon covering its centre.
        using (QRCodeGenerator generator = new QRCodeGenerator())
        using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.H))
        {
            matrix = data.ModuleMatrix;
        }
        // n is the number of modules per side of the square matrix, and each pixel maps to module
        // x*n/width. For example, width 250 with n 25 gives 10 pixels per module.
        int n = matrix.Count;
        Texture2D texture = new Texture2D(width, height);
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Texture rows count from the bottom, matrix rows from the top.
                texture.SetPixel(x, y, matrix[(height - 1 - y) * n / height][x * n / width] ? Color.black : Color.white);
            }
        }
        if (icon != null && icon.width > 0 && icon.height > 0)
        {
            // For example, a 400×400 code gives a 100×100 icon box starting at (150,150). The icon
            // is scaled into it by nearest sampling.
            int w = width / 4, h = height / 4, x0 = (width - w) / 2, y0 = (height - h) / 2;
            for (int i = 0; i < w; i++)
            {
                for (int j = 0; j < h; j++)
                {
                    texture.SetPixel(x0 + i, y0 + j, icon.GetPixel(i * icon.width / w, j * icon.height / h));
                }
            }
        }
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// 把二维码画到底图的 (x, y) 处（左下角为原点），返回新图；底图放不下时图向右上放大
    /// </summary>
    public static Texture2D MixImagAndQRCode(Texture2D background, Texture2D qrcode, int x, int y)
    {
        // The canvas grows to fit the code. Any area that neither image covers is never written.
        Texture2D texture = new Texture2D(System.Math.Max(background.width, x + qrcode.width), System.Math.Max(background.height, y + qrcode.height));
        for (int i = 0; i < background.width; i++)
        {
            for (int j = 0; j < background.height; j++)
            {
                texture.SetPixel(i, j, background.GetPixel(i, j));
            }
        }
        for (int i = 0; i < qrcode.width; i++)
        {
            for (int j = 0; j < qrcode.height; j++)
            {
                texture.SetPixel(x + i, y + j, qrcode.GetPixel(i, j));
            }
        }
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// Texture 转 Texture2D（不是 Texture2D 时得到同样大小的空白图）
    /// </summary>
    public static Texture2D TextureToTexture2D(Texture texture)
    {
        Texture2D texture2D = texture as Texture2D;
        // A non-Texture2D input such as a RenderTexture yields a blank texture of the same size,
        // and its pixels are not copied.
        return texture2D != null ? texture2D : new Texture2D(texture.width, texture.height);
    }
}
