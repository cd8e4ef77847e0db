/*
 * Walks the user down a country, province, city and county hierarchy, one list panel per level,
 * all stacked under the Transform given to Init. Init shows the list that DbData.GetPlace returns
 * for "0"; each pick stores the entry's mc, bm, jd and wd in the public fields and calls GetPlace
 * with that entry's bm to get the next level. When the next level comes back empty, or a county is
 * picked, the open panels are destroyed by name and GainDataAction is invoked. The caller must set
 * GainDataAction before Init and then read the choose fields.
 */
using UnityEngine;
using UnityEngine.UI;
using BDFramework.ResourceMgr;
using DG.Tweening;
using System.Collections.Generic;
using System;

/// <summary>
/// 选择地点
/// </summary>
public class ChoosePlace
{
    /// <summary>
    /// 获取数据
    /// </summary>
    public Action GainDataAction;
    /// <summary>
    /// 选择国家
    /// </summary>
    public string chooseCountry;
    /// <summary>
    /// 选择省份
    /// </summary>
    public string chooseProvince;
    /// <summary>
    /// 选择市区
    /// </summary>
    public string chooseCity;
    /// <summary>
    /// 选择区县
    /// </summary>
    public string chooseCounties;
    /// <summary>
    /// 选择省份、市区、区县的编码
    /// </summary>
    public string chooseProvinceBm, chooseCityBm, chooseCountiesBm;
    /// <summary>
    /// 选择经度
    /// </summary>
    public string chooseLng;
    /// <summary>
    /// 选择纬度
    /// </summary>
    public string chooseLat;

    // 皮肤颜色
    private Color skinColor;
    // 地点页面
    private Transform thisPage;

    public ChoosePlace()
    {

    }

    /// <summary>
    /// 初始化组件
    /// </summary>
    /// <param name="transform"></param>
    public void Init(Transform transform)
    {
        // Kept so the click handlers can add deeper panels under the same parent and find earlier
        // ones by name.
        thisPage = transform;

        // 获取皮肤颜色
        skinColor = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        List<AddressInfoBean> countryList = DbData.GetPlace("0");

        GameObject choosePlace = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChoosePlace"));
        // Only the country panel gets this black backdrop at alpha 150 of 255; deeper panels keep
        // the prefab's colour.
        choosePlace.GetComponent<RawImage>().color = new Color32(0, 0, 0, 150);

        // Each later panel is parented here after this one, so the deepest level is the last
        // sibling and draws on top.
        choosePlace.transform.SetParent(thisPage, false);
        // The click handlers later remove this panel with thisPage.Find("Country"), so the name
        // must stay in step with them.
        choosePlace.name = "Country";

        choosePlace.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
        // Back only destroys this level's panel, leaving any lower panels in place; each pick
        // clears the fields of the levels below it.
        choosePlace.transform.Find("Title/Back").GetComponent<UIMessageButton>().AddClickEvent(() =>
        {
            GameObject.Destroy(choosePlace);
        });
        choosePlace.transform.Find("Title/Text").GetComponent<Text>().text = "请选择国家";

        Transform contentSign = choosePlace.transform.Find("ScrollView/Viewport/Content").transform;
        // Item is a template: each row below is a clone that is activated and moved into Content,
        // and the template is left as it is.
        Transform countrySign = choosePlace.transform.Find("ScrollView/Viewport/Item").transform;

        for (int i = 0; i < countryList.Count; i++)
        {
            Transform country = GameObject.Instantiate(countrySign);

            country.gameObject.SetActive(true);
            country.SetParent(contentSign, false);
            country.GetComponent<Text>().text = countryList[i].mc;

            // The bean is passed as the click argument and cast back in CountryClick, so each row
            // carries its own entry.
            country.GetComponent<UIMessageButton>().AddClickEvent(CountryClick, countryList[i]);
        }
    }

    /// <summary>
    /// 国家点击
    /// </summary>
    /// <param name="obj"></param>
    private void CountryClick(object obj)
    {
        // Fails with a cast exception if the click argument is not an AddressInfoBean, which the
        // loop in Init guarantees.
        AddressInfoBean countryObj = (AddressInfoBean)obj;

        chooseCountry = countryObj.mc;
        // Clears every deeper level so a fresh country pick never keeps a province, city or county
        // from an earlier pass; no country bm is stored.
        chooseProvince = chooseCity = chooseCounties = chooseProvinceBm = chooseCityBm = chooseCountiesBm = null;
        // Longitude and latitude are overwritten at every level, so they always hold the deepest
        // entry picked.
        chooseLng = countryObj.jd;
        chooseLat = countryObj.wd;
        // The country's bm is the key for its child list, the same way "0" keys the top list in
        // Init.
        List<AddressInfoBean> provinceList = DbData.GetPlace(countryObj.bm);

        // An empty child list means the country is a final choice, for example a country with no
        // provinces in the table.
        if (provinceList.Count > 0)
        {
            GameObject choosePlace = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChoosePlace"));

            choosePlace.transform.SetParent(thisPage, false);
            // Looked up by this name from ProvinceClick, CityClick and CountiesClick when the
            // whole selection ends.
            choosePlace.name = "Province";

            choosePlace.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
            choosePlace.transform.Find("Title/Back").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                GameObject.Destroy(choosePlace);
            });
            choosePlace.transform.Find("Title/Text").GetComponent<Text>().text = "请选择省份";

            Transform contentSign = choosePlace.transform.Find("ScrollView/Viewport/Content").transform;
            Transform provinceSign = choosePlace.transform.Find("ScrollView/Viewport/Item").transform;

            for (int i = 0; i < provinceList.Count; i++)
            {
                Transform province = GameObject.Instantiate(provinceSign);

                province.gameObject.SetActive(true);
                province.SetParent(contentSign, false);
                province.GetComponent<Text>().text = provinceList[i].mc;

                province.GetComponent<UIMessageButton>().AddClickEvent(ProvinceClick, provinceList[i]);
            }
        }
        else
        {
            // Only the country panel is open on this path, so only it is removed before the result
            // is handed over.
            GameObject.Destroy(thisPage.Find("Country").gameObject);

            // Invoked after the panels are queued for destruction; the caller reads chooseCountry,
            // chooseLng and chooseLat, while every other field is null.
            GainDataAction();
        }
    }

    /// <summary>
    /// 省份点击
    /// </summary>
    /// <param name="obj"></param>
    private void ProvinceClick(object obj)
    {
        AddressInfoBean provinceObj = (AddressInfoBean)obj;

        chooseProvince = provinceObj.mc;
        chooseProvinceBm = provinceObj.bm;
        // Resets the city and county fields so going back and choosing another province drops the
        // old deeper choices.
        chooseCity = chooseCounties = chooseCityBm = chooseCountiesBm = null;
        chooseLng = provinceObj.jd;
        chooseLat = provinceObj.wd;
        // Province bm keys the city list, which may be empty when a province has no cities.
        List<AddressInfoBean> cityList = DbData.GetPlace(provinceObj.bm);

        if (cityList.Count > 0)
        {
            GameObject choosePlace = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChoosePlace"));

            choosePlace.transform.SetParent(thisPage, false);
            choosePlace.name = "City";

            choosePlace.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
            choosePlace.transform.Find("Title/Back").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                GameObject.Destroy(choosePlace);
            });
            choosePlace.transform.Find("Title/Text").GetComponent<Text>().text = "请选择城市";

            Transform contentSign = choosePlace.transform.Find("ScrollView/Viewport/Content").transform;
            Transform citySign = choosePlace.transform.Find("ScrollView/Viewport/Item").transform;

            for (int i = 0; i < cityList.Count; i++)
            {
                Transform city = GameObject.Instantiate(citySign);

                city.gameObject.SetActive(true);
                city.SetParent(contentSign, false);
                city.GetComponent<Text>().text = cityList[i].mc;

                city.GetComponent<UIMessageButton>().AddClickEvent(CityClick, cityList[i]);
            }
        }
        else
        {
            // Both open panels are removed by name; Find would return null if either had already
            // been closed by its Back button.
            GameObject.Destroy(thisPage.Find("Country").gameObject);
            GameObject.Destroy(thisPage.Find("Province").gameObject);

            GainDataAction();
        }
    }

    /// <summary>
    /// 市区点击
    /// </summary>
    /// <param name="obj"></param>
    private void CityClick(object obj)
    {
        AddressInfoBean cityObj = (AddressInfoBean)obj;

        chooseCity = cityObj.mc;
        chooseCityBm = cityObj.bm;
        // Only the county fields lie below a city, so only they are cleared.
        chooseCounties = chooseCountiesBm = null;
        chooseLng = cityObj.jd;
        chooseLat = cityObj.wd;
        List<AddressInfoBean> countiesList = DbData.GetPlace(cityObj.bm);

        if (countiesList.Count > 0)
        {
            GameObject choosePlace = GameObject.Instantiate(BResources.Load<GameObject>("PrefabCommon", "ChoosePlace"));

            choosePlace.transform.SetParent(thisPage, false);
            choosePlace.name = "Counties";

            choosePlace.transform.Find("Title").GetComponent<RawImage>().color = skinColor;
            choosePlace.transform.Find("Title/Back").GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                GameObject.Destroy(choosePlace);
            });
            choosePlace.transform.Find("Title/Text").GetComponent<Text>().text = "请选择县区";

            Transform contentSign = choosePlace.transform.Find("ScrollView/Viewport/Content").transform;
            Transform countiesSign = choosePlace.transform.Find("ScrollView/Viewport/Item").transform;

            for (int i = 0; i < countiesList.Count; i++)
            {
                Transform counties = GameObject.Instantiate(countiesSign);

                counties.gameObject.SetActive(true);
                counties.SetParent(contentSign, false);
                counties.GetComponent<Text>().text = countiesList[i].mc;

                counties.GetComponent<UIMessageButton>().AddClickEvent(CountiesClick, countiesList[i]);
            }
        }
        else
        {
            // Three panels are open on this path, Country, Province and City, and all are removed
            // before reporting.
            GameObject.Destroy(thisPage.Find("Country").gameObject);
            GameObject.Destroy(thisPage.Find("Province").gameObject);
            GameObject.Destroy(thisPage.Find("City").gameObject);

            GainDataAction();
        }
    }

    /// <summary>
    /// 县区点击
    /// </summary>
    /// <param name="obj"></param>
    private void CountiesClick(object obj)
    {
        AddressInfoBean countiesObj = (AddressInfoBean)obj;

        // The county is the last level, so no further GetPlace query is made.
        chooseCounties = countiesObj.mc;
        chooseCountiesBm = countiesObj.bm;
        chooseLng = countiesObj.jd;
        chooseLat = countiesObj.wd;

        // All four panels are open when a county row can be clicked, so all four names are
        // destroyed here.
        GameObject.Destroy(thisPage.Find("Country").gameObject);
        GameObject.Destroy(thisPage.Find("Province").gameObject);
        GameObject.Destroy(thisPage.Find("City").gameObject);
        GameObject.Destroy(thisPage.Find("Counties").gameObject);

        // The fields now hold the full path, from chooseCountry to chooseCountiesBm, plus the
        // county's jd and wd.
        GainDataAction();
    }
}
