/*
 * Shows one number in binary on a text mesh and holds two values, first and second. Each value is
 * kept as a decimal and as a binary string that is built when the value is set. toggleValue, or a
 * click, flips which value is shown, and getCurrentValue returns that one. When the sign mesh is
 * active it shows "+" or "-" and negative values are kept; otherwise values read as their absolute
 * value. Update also lowers the object in fixed steps toward targetPositionY while isFalling.
 * Because the strings are built on set, maxBinaryDigits and the padding mode must be set before
 * the values.
 */
using UnityEngine;

public class Game03BinayNumberText : MonoBehaviour {

	public GameObject spawnPosition;
	public GameObject secondSpawnPosition;

	public Color selectedColor;
	public Color alertColor;
	public Color neutralColor;

	public int firstDecimalValue;
	public int secondDecimalValue = 1;
	public bool toggleEnabled = true;
	public int maxBinaryDigits = 1; 
	public bool displayPaddingZeros = true;
	public AudioClip fallingEndSound;

	public float fallingVelocity = 0.1f;
	public float fallingVelocityFast = 0.5f;
	public float fallingVelocityNormal = 0.5f;
	public float fallingStep = 0.5f;
	
	private float lastIncrementalPosition;
	private float targetPositionY = 0.45f;
	
	public bool isFalling = false;
	public bool enableColorChange = true;
	public bool isRunning = true;
	
	public Game03MainComputerScreenController mainComputer;
	public tk2dTextMesh textMesh;
	public Collider mainCollider;
	public tk2dTextMesh signMesh;
	private string firstBinaryString = "0";
	private string secondBinaryString = "1";
	private bool isFirstValue = true;

	// Use this for initialization
	void Start () {
		setFirstDecimalValue(firstDecimalValue);
		displayFirstValue();
		SetColorNeutral();
		Run();
	}
	
	// Update is called once per frame
	void Update () {

		if (!isRunning) return;

		if ( isFalling && transform.localPosition.y > targetPositionY ){

			// Movement accumulates until it reaches fallingStep, and then the object jumps the
			// whole amount at once. With velocity 0.1 and step 0.5, a jump comes about every five
			// seconds.
			float delta = Time.deltaTime * fallingVelocity;
			lastIncrementalPosition += delta;
			if (lastIncrementalPosition >= fallingStep)
			{
				float newPositionY = transform.localPosition.y - lastIncrementalPosition;
				// The last step is clamped to the target, which ends the fall and plays the
				// landing sound once.
				if (newPositionY <= targetPositionY)
				{
					newPositionY = targetPositionY;
					isFalling = false;
					if (fallingEndSound){
						AudioSource.PlayClipAtPoint(fallingEndSound, transform.position, 0.5f);
					}
				}
				transform.localPosition = new Vector3(transform.localPosition.x, newPositionY, transform.localPosition.z);
				lastIncrementalPosition = 0;
			}

		} else {
			// This runs whenever the object is not falling or is already at or below its target,
			// so a fast velocity lasts only while it falls.
			EnableVelocityNormal();
		}
		
	}

	public void SetFallingVelocityFast(float v){
		fallingVelocityFast = v;
	}
	
	public void SetFallingVelocityNormal(float v){
		fallingVelocityNormal = v;
	}
	
	public void EnableVelocityFast(){
		fallingVelocity = fallingVelocityFast;
	}
	
	public void EnableVelocityNormal() {
		fallingVelocity = fallingVelocityNormal;
	}
	
	public void SetColorNeutral()
	{
		SetColor(neutralColor);
	}
	
	public void SetColorSelected()
	{
		SetColor(selectedColor);
	}
	
	public void SetColorAlert()
	{
		SetColor(alertColor);
	}
	
	private void SetColor(Color c)
	{
		if (enableColorChange)
		{
			// Rebuilding the colour from r, g and b gives it full alpha, whatever alpha the stored
			// colour has.
			textMesh.color = new Color(c.r, c.g, c.b); 
			textMesh.Commit();
			signMesh.color= new Color(c.r, c.g, c.b); 
			signMesh.Commit();
		}
	}

	public void SetNumberOfDigits(int numDigits){
		this.maxBinaryDigits = numDigits;
	}

	public void generateFirstRandomValueWithSign(int reference){
		setFirstDecimalValue(generateRandomValueWithSign(reference));
	}

	public void generateFirstRandomValue(){
		setFirstDecimalValue(generateRandomValue());
	}

	public void generateSecondRandomValue(){
		setSecondDecimalValue(generateRandomValue());
	}

	public void setFirstDecimalValue(int val){
		firstDecimalValue = val;
		// The string uses the current maxBinaryDigits and padding mode, so changing either later
		// does not touch values already set.
		firstBinaryString = toBinaryString(val, maxBinaryDigits);
	}

	public void setSecondDecimalValue(int val){
		secondDecimalValue = val;
		secondBinaryString = toBinaryString(val, maxBinaryDigits);
	}
	
	public void ShowPaddingZeros(){
		displayPaddingZeros = true;
	}
	
	public void HidePaddingZeros(){
		displayPaddingZeros = false;
	}
	
	public bool ArePaddingZerosVisible(){
		return displayPaddingZeros;
	}

	public void showSign(){
		signMesh.gameObject.SetActive(true);
	}

	public void hideSign(){
		signMesh.gameObject.SetActive(false);
	}

	public bool isSignVisible(){
		if ( signMesh ) return signMesh.gameObject.activeSelf;
		else return false;
	}

	public void EnableToggle(){
		toggleEnabled = true;
	}

	public void DisableToggle(){
		toggleEnabled = false;
	}

	public bool IsToggleEnabled(){
		return toggleEnabled;
	}

	public void toggleValue(){
		if ( !toggleEnabled ) return;
		if (isFirstValue){
			displaySecondValue();
		} else{
			displayFirstValue();
		}
	}

	public void displayFirstValue(){
		isFirstValue = true;
		setTextMesh (firstBinaryString);
	}

	public void displaySecondValue(){
		isFirstValue = false;
		setTextMesh (secondBinaryString);
	}

	public int getCurrentValue(){

		int val = 0;

		if (isFirstValue){
			val = firstDecimalValue;
		} else{
			val = secondDecimalValue;
		}

		// Without a visible sign, a negative value reads as its magnitude.
		if ( !isSignVisible() ){
			if ( val < 0 )
				val = -val;
		}

		return val;

	}

	private void setTextMesh(string s)
	{
		textMesh.text = s;
		// maxChars follows the string length so the mesh can hold all of it.
		textMesh.maxChars = s.Length;
		textMesh.Commit();

		if (isSignVisible()){

			// The sign is derived from the shown value, so it updates each time a value is
			// displayed.
			if ( getCurrentValue () >= 0 ) signMesh.text = "+";
			else signMesh.text = "-";
			signMesh.Commit();

		}
	}

	private int generateRandomValueWithSign(int reference){

		Debug.Log("Reference: " + reference.ToString());
		float choice = Random.Range(-1f, 1f);

		if (choice > 0){
			return generateRandomValue();
		} else {

			if ( reference < 0 )
				reference = -reference;

			// This returns a negative value about half the time. With maxBinaryDigits 3 and
			// reference 2, a float from 2 to 7 is rounded and negated, giving -2 to -7.
			return -1 * Mathf.RoundToInt(Random.Range(reference, Mathf.Pow(2,maxBinaryDigits) - 1));

		}

	}

	private int generateRandomValue(){
		// With maxBinaryDigits 3, a float from 0 to 7 is rounded, giving 0 to 7.
		return Mathf.RoundToInt(Random.Range(0, Mathf.Pow(2,maxBinaryDigits) - 1));
	}

	private string toBinaryString(int val, int maxBinaryDigits){

		// Only the magnitude is written, because the sign has its own mesh.
		if ( val < 0 )
			val = -val;

		// Padding only widens the string: 5 with 4 digits gives "0101" or " 101", while 9 with 3
		// digits stays "1001".
		if (displayPaddingZeros)
			return System.Convert.ToString(val, 2).PadLeft(maxBinaryDigits, '0');
		else
			return System.Convert.ToString(val, 2).PadLeft(maxBinaryDigits, ' ');
	}

	public void MoveToSpawnPosition(Transform newParent=null)
	{
		if (spawnPosition)
			transform.localPosition = spawnPosition.transform.localPosition;
	}

	public void MoveToSecondSpawnPosition(Transform newParent=null)
	{
		if (secondSpawnPosition)
			transform.localPosition = secondSpawnPosition.transform.localPosition;
	}

	public void StartFalling()
	{
		isFalling = true;
	}
	
	public void StopFalling()
	{
		isFalling = false;
	}

	public bool IsItFalling(){
		return isFalling;
	}

	void OnMouseUpAsButton()
	{
        // only if the toggle is enabled
        if (IsToggleEnabled())
        {
            toggleValue();
            if (audio)
                audio.Play();
        }
	}
	
	public void SetTargetPositionY(int id)
	{	
		// Each id raises the landing height by 0.15, so id 2 lands at 0.75. The fall starts at
		// once.
		this.targetPositionY = 0.45f + (id * 0.15f);
		StartFalling();
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public bool IsVisible()
	{
		return gameObject.activeSelf;
	}
	
	public void Run()
	{
		isRunning = true;
	}
	
	public void Stop()
	{
		isRunning = false;
	}

	public bool IsRunning()
	{
		return isRunning;
	}

}
