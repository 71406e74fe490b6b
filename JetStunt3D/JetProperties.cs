/*
 * Plain record of a jet's name, description, stats and price, defaulting to empty and zero.
 */
using UnityEngine;
using System;

public class JetProperties {
	
	public String name;
	public String description;
	public int life, speed, brake, price;
	   
	public JetProperties()
	{
		name = String.Empty;
		description = String.Empty;
		life = 0;
		speed = 0;
		brake = 0;
		price = 0;
		
	}
}
